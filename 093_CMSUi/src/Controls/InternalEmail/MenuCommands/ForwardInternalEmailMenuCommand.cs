/*
 * Menu entry that forwards the selected internal mails with an empty memo addition and an empty
 * label. Its submenu holds Approve and Reject entries built over the same list. It is disabled for
 * the Invalid, Multiple and Nothing context states and enabled otherwise. The submenu entries set
 * their own enabled state from the first mail's folder.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Ui.InternalEmail;
using CMS.Ui.Images;
using CMS.Ui.Archive.Beta.MenuCommands;

namespace CMS.Ui.Controls.InternalEmail.MenuCommands
{
	public class ForwardInternalEmailMenuCommand : ExplorerMenuCommand
	{
		private List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails = null;
        
		public ForwardInternalEmailMenuCommand(List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails)
		{
			this.internalEmails = internalEmails;

			this.Text		= "Forward/Reply...";
			this.ImageIndex = CMSImageList.Instance.ReplyInternalEmail;

			// All three commands hold the same list object, so a change to it is seen by each of
			// them.
			this.MenuCommands.AddRange(new ExplorerMenuCommand[] { new ApproveInternalEmailMenuCommand(internalEmails), new RejectInternalEmailMenuCommand(internalEmails) });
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
						Enabled = true;
						break;						
				}

			}
		}

		protected override void OnClick(EventArgs e)
		{
			InternalEmailHelper.ForwardEmails(internalEmails, new System.Text.StringBuilder(), string.Empty);
		}

	}
}
