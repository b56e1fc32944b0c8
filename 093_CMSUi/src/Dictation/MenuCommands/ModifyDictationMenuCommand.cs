/*
 * Menu command that reassigns the selected dictations to another user. The first selected node
 * seeds a dialog with its user and priority. After OK, each selected dictation is checked against
 * its server copy, and the user may skip any that were already moved to someone else. The chosen
 * user, status and priority are then saved through ReassignDictation. Each reassignment is
 * announced as a DELETE of the old dictation, followed by a CREATE of the updated one.
 */
using System;
using CMS.Business.Dictation;
using CMS.Ui.Util;
using CMS.Ui.Dictation.TreeListView;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Images;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// ModifyDictationMenuCommand
	/// </summary>
	public class ModifyDictationMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public ModifyDictationMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            this.Text = "Reassign...";
			this.ImageIndex = CMSImageList.Instance.ModifyDictation;
		}

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
			// With an empty selection there is no dictation to seed the dialog, so the click does
			// nothing.
			if (this.innerTreeView.SelectedNodes.Count == 0)
				return;

			DictationTreeListNode node = this.innerTreeView.SelectedNodes[0] as DictationTreeListNode;
			if (node == null)
				return;

			CMS.Ui.Dictation.Util.ReassignDictationForm form = new CMS.Ui.Dictation.Util.ReassignDictationForm();
			form.StartPosition = FormStartPosition.CenterParent;
			form.User = node.Dictation.User;
			form.Priority = node.Dictation.Priority;
			
			// Cancel stops before any dictation is changed.
			if (form.ShowDialog() == DialogResult.Cancel)
				return;

			foreach (DictationTreeListNode selectedNode in this.innerTreeView.SelectedNodes)
			{
				if (selectedNode == null)
					return;

				DictationInfo workingDictation = selectedNode.Dictation;
				DictationInfo currentDictation = BusinessAdapter.Instance.Dictation.GetDictationByID(workingDictation.ID);
				// A different user on the server means the dictation was reassigned after the tree
				// was loaded. The server copy is used from here on, and answering No skips only
				// this dictation.
				if (currentDictation != null && currentDictation.User.ID != workingDictation.User.ID)
				{
					workingDictation = currentDictation;
					if (MessageBox.Show(String.Format("This dictation has already been re-assigned to {0} - do you wish to continue to re-assign it?", currentDictation.User.FriendlyName), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						continue;
					}
				}

				// Snapshot holding only the ID, the name and the previous user, taken before the
				// fields below are overwritten.
				DictationInfo oldDictation = new DictationInfo(workingDictation.ID, workingDictation.Name);
				oldDictation.User = workingDictation.User;

				workingDictation.User = form.User;
				workingDictation.Status = form.Status;
				workingDictation.Priority = form.Priority;
                BusinessAdapter.Instance.Dictation.ReassignDictation(ref workingDictation, Authentication.Instance.LoggedOnUser);
				
				// The DELETE carries the old user and the CREATE carries the new one, in that
				// order.
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
					NotificationClass.DICTATION,
					NotificationType.DELETE,
					oldDictation));

				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
					NotificationClass.DICTATION,
					NotificationType.CREATE,
					workingDictation));
            }
        }
    }
}
