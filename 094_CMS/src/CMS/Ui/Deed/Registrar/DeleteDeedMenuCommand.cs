/*
 * Context command that permanently deletes the selected registry deed after a yes/no confirmation.
 * It closes the deed's details window and asks the deed session to delete the deed. On success it
 * raises a local delete event through the response object so that the tree can drop the node.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Deed;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Deed.Details;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.Registrar {

	public class DeleteDeedMenuCommand : CMSMenuCommand {

		#region Member Variables

		private DeedTreeView innerTreeView = null;
		private EventSinkResponse response = null;

		#endregion	

		#region Constructors Destructors

		public DeleteDeedMenuCommand(DeedTreeView innerTreeView, EventSinkResponse response) {
			this.Text = "Delete Deed...";
			this.innerTreeView = innerTreeView;
			this.response = response;
			this.ImageIndex = CMSImageList.Instance.DeleteCase;
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// The finally block restores the cursor on every exit, including the early returns for a
		/// non-deed selection, a No answer or a failed delete.
		/// </summary>
		protected override void OnClick(EventArgs e) {
			try {
				Cursor.Current = Cursors.WaitCursor;

				DeedRegistrarTreeNode node = this.innerTreeView.SelectedNode as DeedRegistrarTreeNode;
				if (node == null) {
					return;
				}
				if (MessageBox.Show("Are you sure you want to permanently delete the deed '" + node.Deed.Name + "'?'", "CMS - Delete Deed", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					== DialogResult.No) {
					return;
				}				
				// The details window is closed before the delete is attempted.
				DeedDetails.GetInstance(node.Deed).Close();
				if (!DeedMgmtSessionSingleton.Session.DeleteDeed(node.Deed, Authentication.Instance.LoggedOnUser)) {
					MessageBox.Show("Failed to delete the deed " + node.Deed.Name, "CMS - Delete Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// With no response object, no local delete event is raised.
				if (this.response != null) {
					this.response.Respond(new LocalObjectEventArgs(NotificationClass.DEED, NotificationType.DELETE, node.Deed));
				}
			} catch (Exception exception) {
				// Exceptions are logged and reported in a message box rather than propagated.
				CMSLogger.Logger.Error(exception);
				MessageBox.Show("Failed to Delete the Deed, the reason has been logged.", "CMS - Delete Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
