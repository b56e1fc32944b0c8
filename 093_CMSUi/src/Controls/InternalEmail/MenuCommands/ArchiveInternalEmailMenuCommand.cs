/*
 * Menu entry that archives each selected internal mail and then removes the original. For each
 * mail it asks the business layer for an archived copy and announces that copy as created. It then
 * removes the document from the original mail for the logged-on user and announces the original as
 * deleted. A mail whose archive call returns null is logged and skipped. Any exception ends the
 * whole loop; it is logged and shown in an error box.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Ui.Images;
using CMS.Business.InternalEmail;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Util;

namespace CMS.Ui.Controls.InternalEmail.MenuCommands
{
	public class ArchiveInternalEmailMenuCommand : ExplorerMenuCommand
	{
		private System.Collections.Generic.List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails = null;

		public ArchiveInternalEmailMenuCommand(System.Collections.Generic.List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails)
		{
			this.internalEmails = internalEmails;

			this.Text			  = "Archive...";
			this.ImageIndex		  = CMSImageList.Instance.ArchivedInternalEmail;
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
			if (internalEmails.Count == 0)
				return;

			try
			{   
                CMS.Business.InternalEmail.InternalEmailInfo email = null;
				InternalEmailInfo archiveInfo = null;

				for (int i = 0; i < internalEmails.Count; i++)
				{
					email = internalEmails[i];
					// first archive the internal mail
                    archiveInfo = BusinessAdapter.Instance.InternalEmail.ArchiveInternalEmail(ref email);

                    if (archiveInfo == null)
					{
						CMSLogger.Logger.Error("Failed to archive internal mail " + email.ID);
						continue;
					}

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, archiveInfo));

					// remove the internal mail once it has been archived
                    BusinessAdapter.Instance.InternalEmail.RemoveDocumentFromInternalEmail(ref email, Authentication.Instance.LoggedOnUser.ID);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.DELETE, email));


					// When the removed mail was unread and addressed to the logged-on user, a
					// workflow delete notice with no payload is also raised.
					if (email.UnRead && email.ToId == Authentication.Instance.LoggedOnUser.ID)
					{
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(EnumUtil.GetDescription(NotificationClass.WORKFLOW), NotificationType.DELETE, null));
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Failed to Archive the Internal Mail. " + ex.ToString(), "CMS - Internal Mail - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
