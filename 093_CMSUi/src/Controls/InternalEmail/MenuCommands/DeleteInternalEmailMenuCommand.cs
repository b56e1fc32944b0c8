/*
 * Menu entry that deletes the selected internal mails after a Yes/No confirmation. OnClick copies
 * the list into a DeleteState together with a new progress window. It queues DeleteInternalEmails
 * on the thread pool and then shows the window modally, so the handler waits there while the
 * worker runs. The worker steps the progress bar for each mail and stops when the user aborts. It
 * raises a delete notification for each successful removal; a failing mail produces a message box
 * and the loop moves on.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Util;

namespace CMS.Ui.Controls.InternalEmail.MenuCommands
{
	public class DeleteInternalEmailMenuCommand : ExplorerMenuCommand
	{
		private List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails = null;

		public DeleteInternalEmailMenuCommand(List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails)
		{
			this.internalEmails = internalEmails;

			this.Text		= "Delete Internal Mail";
			this.ImageIndex = CMSImageList.Instance.DeleteInternalEmail;
		}

		
		public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
		{
			set
			{
				switch (value)
				{
					case CMS.Ui.Archive.ExplorerContextState.Invalid:
						Enabled = false; 
						break;
						
					default:
						// Enabled in every context state except Invalid, including Multiple and
						// Nothing, but only when the logged-on user holds the DELETE permission on
						// "Internal Mail".
						Enabled = RoleController.Instance.HasPermission("Internal Mail", new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);
						break;						
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			if (internalEmails.Count == 0)
				return;

			StringBuilder msg = new StringBuilder();
			msg.Append("Are you sure you want to Delete ");

			// The wording follows the count: two mails ask about "these Internal Mails?", one
			// about "this Internal Mail?".
			if (internalEmails.Count > 1)
			{
				msg.Append("these Internal Mails?");
			}
			else
			{
				msg.Append("this Internal Mail?");
			}
			
			if (MessageBox.Show(msg.ToString(), DomainManager.Instance.Domain + " - Internal Mail - Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				ProgressWindow progress = new ProgressWindow();
				progress.Text = DomainManager.Instance.Domain + " - Deleting Internal Mail";

				DeleteState deleteState	= new DeleteState();
				deleteState.progress	= progress;
				// The list is copied into a new ArrayList, so the worker reads a snapshot that
				// later changes to the menu's list do not affect.
				deleteState.emails		= new System.Collections.ArrayList(internalEmails);

				ThreadPool.QueueUserWorkItem(new WaitCallback(DeleteInternalEmails), deleteState);
				progress.ShowDialog();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Deleting Internal Emails Documents", ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to Delete the Internal Mails(s).", "CMS - Internal Mail - Delete Internal Mails", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}


		public static void DeleteInternalEmails(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			DeleteState state = threadState as DeleteState;

			// Begin sets the range 0 to Count, and StepTo(i) reports the index before that mail is
			// processed; with three mails the steps go 0, 1, 2.
			state.progress.Begin(0, state.emails.Count);
			CMS.Business.InternalEmail.InternalEmailInfo email;

			for (int i = 0; i < state.emails.Count; i++)
			{
				email = state.emails[i] as CMS.Business.InternalEmail.InternalEmailInfo;

				state.progress.SetText("Deleting " + email.Name);
				state.progress.StepTo(i);

				// The abort check comes after stepping to the current mail but before removing it,
				// so that mail is left untouched.
				if (state.progress.IsAborting)
				{
					state.progress.End();
					break;
				}

				try
				{
                    if (!BusinessAdapter.Instance.InternalEmail.RemoveDocumentFromInternalEmail(ref email, Authentication.Instance.LoggedOnUser.ID))
					{
						MessageBox.Show("Failed to delete the Internal Mail " + email.Name + ".", "CMS - Internal Mail - Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.DELETE, email));

					if (email.UnRead && email.ToId == Authentication.Instance.LoggedOnUser.ID)
					{
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(EnumUtil.GetDescription(NotificationClass.WORKFLOW), NotificationType.DELETE, null));
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to Delete the document from Internal Mail", "CMS - Internal Mail - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			state.progress.End();
		}
	}
}
