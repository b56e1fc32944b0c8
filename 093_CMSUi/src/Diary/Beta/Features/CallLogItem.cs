/*
 * Wraps one call log as a list-view row with eight columns, filled by index from the CallLog
 * setter. The constructor creates the empty sub-items first, then assigns the call log. The setter
 * stores it in Tag, writes every column, and colours all cells from the follow-up display
 * settings. Reassigning the property refreshes the row in place.
 */
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.Diary.Beta.Features
{
	public class CallLogItem : ListViewItem
	{
        /// <summary>
        /// Reads back from Tag, so it returns null if Tag was set to something other than a
        /// CallLogInfo.
        /// </summary>
        public CallLogInfo CallLog	
        { 
            get { return Tag as CallLogInfo; }
            set 
            {
                this.Tag = value;

                SubItems[0].Text = DateTimeUtil.ToLocalDt( value.When ).ToString( DateTimeUtil.GetCustomFormat( CMSDateTimePattern.FullTime24 ) );
			    // Columns 1 and 2 are blanked first so that a reassigned call log with neither
			    // descriptor type does not keep the previous reference and name.
			    SubItems[1].Text = string.Empty;
			    SubItems[2].Text = string.Empty;
			    SubItems[3].Text = value.Subject;
			    SubItems[4].Text = value.From == null ? string.Empty : value.From.FriendlyName;
			    SubItems[5].Text = value.Status.ToString();
			    // Left empty unless the due date is later than DateTimeUtil.MIN_VALUE; otherwise
			    // it uses the same local 24-hour format as column 0.
			    SubItems[6].Text = value.FollowUpDueDate > DateTimeUtil.MIN_VALUE ? DateTimeUtil.ToLocalDt( value.FollowUpDueDate ).ToString( DateTimeUtil.GetCustomFormat( CMSDateTimePattern.FullTime24 ) ) : string.Empty;
			    SubItems[7].Text = value.Category;

                // A client descriptor is tried before a case descriptor, and only the first match
                // fills the reference and name columns.
                IClientInfoDescriptor iClientDescriptor = value.InfoDescriptor as IClientInfoDescriptor;
                if (null != iClientDescriptor)
                {
                    SubItems[1].Text = iClientDescriptor.Reference;
                    SubItems[2].Text = iClientDescriptor.Name;
                }
                else
                {
                    ICaseInfoDescriptor iCaseDescriptor = value.InfoDescriptor as ICaseInfoDescriptor;
                    if (null != iCaseDescriptor)
                    {
                        SubItems[2].Text = iCaseDescriptor.Name;
                        SubItems[1].Text = iCaseDescriptor.Reference;
                    }
                }

                IFollowUpInfo followUp = value;
                if (null == followUp)
                {
                    return;
                }

                Color backColor = Color.White;
                Color foreColor = Color.Black;
                string text = string.Empty;

                // Any of the three values the manager does not change stays as the white, black or
                // empty default set just above.
                FollowUpDisplayManager.Instance.GetDetails(followUp, ref text, ref backColor, ref foreColor);

                foreach (ListViewItem.ListViewSubItem subItem in this.SubItems)
                {
                    subItem.BackColor = backColor;
                    subItem.ForeColor = foreColor;
                }
            }
        }
		
		public CallLogItem(CallLogInfo callLogInfo)
		{
		    // Needed so the per-sub-item colours set in the CallLog setter are drawn; with item
		    // styling on, those colours would be ignored.
		    this.UseItemStyleForSubItems = false;

			// A new ListViewItem already has one sub-item, so these seven make indices 0 to 7.
			// They must exist before CallLog is assigned, or the setter's SubItems[1] onward would
			// be out of range.
			SubItems.Add( string.Empty );
			SubItems.Add( string.Empty );
			SubItems.Add( string.Empty );
			SubItems.Add( string.Empty );
			SubItems.Add( string.Empty );
			SubItems.Add( string.Empty );
			SubItems.Add( string.Empty );
			
            this.ImageIndex = CMSImageList.Instance.CallLog;
            this.CallLog = callLogInfo;
		}
	}
}
