using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Images;

namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// The central List View (Control) that handles any summary or synch
    /// process listing for changes to the Diaries in TalneVia / Outlook.
    /// 
    /// List View will only display the Date, Status & description of perving
    /// or Successful Synch's required / succeeded.
    /// </summary>
    public class DiarySyncListView : BaseListView
    {
        /// <summary>
        /// Status text shared by new rows and the failure sweep; UpdateFailedSyncs finds unsynced
        /// rows by matching this text, so both places must use the same value.
        /// </summary>
        static string INITIAL_STATUS = "Required";

        #region Constructor ~ Default 

        /// <summary>
        /// The Default Constructor, inits the *DATA* within the List
        /// view to show on Sync activities.
        /// </summary>
        public DiarySyncListView()
        {
            // Default Constructor - Init Date
            InitializeData();
        }

        /// <summary>
        /// Inits/Sets up the headings & other various detils for the
        /// List View.
        /// </summary>
        public void InitializeData()
        {
            //Define the CheckBox Column concealed using TEXT & Width...
            ColumnHeader forCheckBox = new ColumnHeader();
            // An empty first column about the width of a check box, so the tick box has a column
            // of its own and the real headings start at column 1.
            forCheckBox.Text = "";
            forCheckBox.Width = 40;

            // Setup the first column, with Status & size ...
            ColumnHeader ciColumnStatus = new ColumnHeader();
            ciColumnStatus.Text = "Status";
            ciColumnStatus.Width = 75;

            // Setup 2nd. column, description ... & size ~
            ColumnHeader ciColumnDescription = new ColumnHeader( );
            ciColumnDescription.Text = "Description";
            ciColumnDescription.Width = 200;

            // Setup 3rd. column, sync type, size & lcoation
            ColumnHeader ciColumnCheckBox = new ColumnHeader();
            // This heading sits over column 3, which holds the sync status text that UpdateStatus
            // and UpdateFailedSyncs read and write.
            ciColumnCheckBox.Text = "Synchronisation";
            ciColumnCheckBox.Width = 90;

            //Add-Each Item in a colelction by specific Coumn type
            //NOTE ~ [FirST] item ~ is *NOT* Visable using Width
            Columns.AddRange(new ColumnHeader[] { forCheckBox, ciColumnStatus, ciColumnDescription, ciColumnCheckBox });

            //Render tehO
            GridLines = true;
            // Row icons come from the shared image list, picked by the index each summary
            // supplies.
            SmallImageList = CMSImageList.Instance.Icons;
            this.FullRowSelect = true;
            this.HideSelection = false ;
            SortOrder = SortOrder.Descending;
            this.View = System.Windows.Forms.View.Details;
            this.MultiSelect = false;

            //Check-Boxes ~ never delete the Check Boxes
            CheckBoxes = true;

        }
        #endregion

        /// <summary>
        /// Retreive all the items (as a collection) of the
        /// checked sync items ~
        /// </summary>
        public List<DiaryChange> CheckedSyncItems
        {
            // Builds a new list on every read, in the order the rows are checked; when nothing is
            // ticked it returns an empty list, never null.
            get
            {
                List<DiaryChange> diaryChangeList = new List<DiaryChange>();

                //Add-Each
                foreach (DiarySyncListViewItem item in CheckedItems)
                {
                    // A checked row whose summary is not a DiaryChange adds null to the list.
                    diaryChangeList.Add(item.diarySummary as DiaryChange);
                }

                //OK ..
                return diaryChangeList;
            }
        }


        /// <summary>
        /// Loads an LIst of DiarySummary objects into the lsit View for reporting and
        /// by which a *Flag* of check box's will launch actions...
        /// </summary>
        /// <param name="diarySyncItems">A List of (Diary) Summary objects</param>
        public void LoadDiarySyncItems(List<DiaryChange> diarySyncItems)
        {
            //Group the woreled out items as sync or MAN required changes ...
            if (diarySyncItems == null)
            {
            }
            else
            {
                //Loop Thro' eadh & Add-To list View, as an *IDiarySummary* type
                foreach (object syncItem in diarySyncItems)
                {
                    // Items that are not IDiarySummary are skipped without any message. Rows are
                    // appended, so calling this twice adds the same items twice.
                    IDiarySummary diarySummary = syncItem as IDiarySummary;

                    //Create a new ieam & Add To LIst ~
                    if(diarySummary == null)
                    {
     
                    }
                    else
                    {
                        //Render it .... 
                        Items.Add(new DiarySyncListViewItem(diarySummary, INITIAL_STATUS));
                    }
                }
            }
            
        }

        /// <summary>
        /// Update the Sync Method in the List Item to a 'Success'
        /// </summary>
        /// <param name="change">The Diary Change *Item* to UPDATE</param>
        public void UpdateStatusToSuccess(DiaryChange change)
        {

            //Find the DiarySummary Item ... same?
            //For-each ~
            foreach (DiarySyncListViewItem diarySyncListViewItem in Items)
            {
                //Else ~ Update Item ~
                if( diarySyncListViewItem.diarySummary.Equals(change))
                {
                    //Tell the row item to UPdate  ... 
                    diarySyncListViewItem.UpdateStatus(true);

                    //Exit the Loop ~
                    break;
                }
            }
        }

        /// <summary>
        /// Method to Update any and All List Items List to
        /// *Failed* ~
        /// </summary>
        public void UpdateFailedSyncs()
        {
            //Loop anf find ~ Sync Item (index 3) that 
            //{..} = Required ~ Change to *FAILED*
            foreach (DiarySyncListViewItem diarySyncListViewItem in Items)
            {
                // Only for non-success (i.e. "Required" or others) 
                // 1) If successful, update will skip
                // 2) "Required" current filter.
                if (String.Compare(diarySyncListViewItem.SubItems[3].Text, INITIAL_STATUS, true) == 0)
                {
                    //Tell the row item to UPdate  ... 
                    diarySyncListViewItem.UpdateStatus(false);
                }
            }

            //Force update the Control ...
            Refresh();
        }
    }
}
