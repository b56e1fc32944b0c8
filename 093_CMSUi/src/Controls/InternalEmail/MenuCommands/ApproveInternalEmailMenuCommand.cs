/*
 * Menu entry that forwards the selected internal mails with an approval stamp added to their memo.
 * It is disabled for the Invalid, Multiple and Nothing context states. In any other state it is
 * enabled only when the list is non-empty and its first mail sits in the Inbox folder. On click it
 * builds a stamp naming the logged-on user and the current local time, then hands the list, the
 * stamp and the "Approved" label to InternalEmailHelper.ForwardEmails.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using CMS.Ui.InternalEmail;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Business.InternalEmail;

namespace CMS.Ui.Controls.InternalEmail.MenuCommands
{
	public class ApproveInternalEmailMenuCommand : ExplorerMenuCommand
	{
		private List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails = null;
        
		public ApproveInternalEmailMenuCommand(List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails)
		{
			this.internalEmails = internalEmails;

			this.Text		= "Approve";
			this.ImageIndex = CMSImageList.Instance.Tick;
		}
        
		public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
		{
			set
			{
				switch (value)
				{
					case CMS.Ui.Archive.ExplorerContextState.Invalid:
					case CMS.Ui.Archive.ExplorerContextState.Multiple:
					case CMS.Ui.Archive.ExplorerContextState.Nothing:
						Enabled = false; 
						break;

					default:
					    // Only the first mail's folder is tested; the Count check comes first, so
					    // an empty list never reaches the index.
					    this.Enabled = (internalEmails.Count > 0 && this.internalEmails[0].Folder == "Inbox");
						break;						
				}
			}
		}
        
		protected override void OnClick(EventArgs e)
		{
			if (this.internalEmails.Count < 1)
				return;

			StringBuilder additionalMemo = new StringBuilder();
			additionalMemo.AppendLine();
			additionalMemo.Append("-----Approved-----");
			additionalMemo.AppendLine();
			additionalMemo.Append("[");
			additionalMemo.Append(Authentication.Instance.LoggedOnUser.FriendlyName);
			additionalMemo.Append(" - ");
			additionalMemo.Append(DateTime.Now);
			additionalMemo.Append("]");

			InternalEmailHelper.ForwardEmails(internalEmails, additionalMemo, "Approved");
		}

	}
}
