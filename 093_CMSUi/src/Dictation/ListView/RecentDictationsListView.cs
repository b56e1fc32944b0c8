/*
 * Two-column list of recent dictations whose constructor leaves it empty, so InitializeData must
 * be called once to add the Name and Created columns and to set details view, check boxes and
 * icons.
 */
using System.Windows.Forms;
using System.IO;

using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Images;

namespace CMS.Ui.Dictation.ListView
{
    public class RecentDictationsListView : CMS.Ui.Forms.BaseListView
    {
        public RecentDictationsListView() { }


        public void InitializeData()
        {
            ColumnHeader dictationName = new ColumnHeader();
            ColumnHeader created = new ColumnHeader();

            dictationName.Text = "Name";
            dictationName.Width = 250;

            created.Text = "Created";
            created.Width = 154;

            this.Columns.AddRange(new ColumnHeader[] { dictationName, created });

            View = View.Details;
            CheckBoxes = true;
            SmallImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
            // Index 1 is the Created column.
            InitialSortedColumn = 1;
        }

        public int RecentDictationSortDateEvent(ListViewItem x, ListViewItem y)
        {
            RecentDictationListViewItem tempX = x as RecentDictationListViewItem;
            RecentDictationListViewItem tempY = y as RecentDictationListViewItem;

            // Both arguments must be RecentDictationListViewItem rows; they are ordered by file
            // creation time read from disk, earliest first.
            return File.GetCreationTime(tempX.Filename).CompareTo(File.GetCreationTime(tempY.Filename));
        }
    }
}
