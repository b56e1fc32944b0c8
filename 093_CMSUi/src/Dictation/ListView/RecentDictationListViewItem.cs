/*
 * List row for a recent dictation that shows the file name and its creation time in the
 * application's short date-time pattern, both refreshed whenever Filename is set.
 */
using System;
using CMS.Ui.Images;
using CMS.Business.Util;
using System.IO;

namespace CMS.Ui.Dictation.ListView
{
    public class RecentDictationListViewItem : System.Windows.Forms.ListViewItem
    {
        private string filename = String.Empty;

		#region Properties
		public string Filename
		{
            get { return filename; }
            set
            {
                filename = value;

                SubItems[0].Text = Path.GetFileName(filename);
                SubItems[1].Text = File.GetCreationTime(filename).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern));
            }
		}
		#endregion Properties

        public RecentDictationListViewItem(string filename)
        {
            // The second cell must exist first, because the Filename setter writes SubItems[1].
            SubItems.Add("");
            Filename = filename;
            ImageIndex = CMSImageList.Instance.Dictation;
        }
    }
}
