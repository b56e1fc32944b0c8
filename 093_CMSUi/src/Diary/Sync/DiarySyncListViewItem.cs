using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.OutlookApi;
using System.Drawing;

namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// Represents an item (row or line) in the Diary Sync List View.
    /// </summary>
    public class DiarySyncListViewItem : ListViewItem
    {
        /// <summary>
        /// The (domain):DiarySummary instance.
        /// To Summarise what is to be syched.
        /// </summary>
        public IDiarySummary diarySummary = null;

        /// <summary>
        /// The Class ctor that acts-as a wrapper round the Visual list item
        /// to provide specific detail for Diary Sync
        /// </summary>
        /// <param name="diarySummary">A reference to the *actual* Diary item, which provides
        /// the info that will be diaplyed in the row</param>
        public DiarySyncListViewItem(IDiarySummary diarySummary, string initialStatus ) 
        {

            // Store the Item
            this.diarySummary = diarySummary;

            //Setup & Config it
            ImageIndex = diarySummary.GetImageIndex();

            //SubItems: Change (Enum type)
            this.SubItems.Add(diarySummary.GetChangeType().ToString());

            //SubItems: Details
            this.SubItems.Add(diarySummary.GetDescription());

            //SubItems: Details
            this.SubItems.Add(initialStatus );

            // Every change starts ticked, so pressing Synchronise without touching anything syncs
            // all listed changes.
            this.Checked = true;
        }

        /// <summary>
        /// Update the Synch Status of the current item based on
        /// a returned: 'bool' Success / Failure value.
        /// </summary>
        /// <param name="success">True for success, otherwise false == Failure</param>
        public void UpdateStatus(bool success)
        { 
            //Display a change to the List Item to indicate status ~
            //Success / Failure ...
            if(success)
            {
                //Set as Required Smoothly changed ...
                this.SubItems[3].Text = "Successful";

                //Color it Up ...
                this.SubItems[3].ForeColor = Color.White;
                // The back colour fills the status cell as a solid block of colour, with white
                // text on top.
                this.SubItems[3].BackColor = Color.Green;
            }
            else
            {
                //Set as Failed - Danger
                this.SubItems[3].Text = "Failure";

                //Color it Up ...
                this.SubItems[3].ForeColor = Color.White;
                // Failure uses the same solid-colour scheme, in red.
                this.SubItems[3].BackColor = Color.Red;
            }
        }
    }
}
