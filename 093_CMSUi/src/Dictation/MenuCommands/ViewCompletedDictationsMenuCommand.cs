/*
 * Menu command that lists a user's completed dictations in a viewer window. It is enabled by the
 * CREATE permission on Dictation, checked once when the command is built. On click, the first
 * selected node must be a user node. The completed dictations for that user are collected into an
 * ArrayList. An empty result shows a message instead of the viewer; otherwise the viewer receives
 * the user and the list. The tree's dictationDesktop flag picks the window mode: false gives a
 * modeless MDI child and true gives a modal dialog.
 */
using System;
using System.Collections;
using CMS.Ui.Dictation.TreeListView;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Images;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// ViewCompletedDictationsMenuCommand
	/// </summary>
	public class ViewCompletedDictationsMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public ViewCompletedDictationsMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            this.Text = "View Completed Dictations...";
            // This uses the same CREATE permission check as the Assign command.
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Dictation", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.Dictation;
        }

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                UserTreeListNode node = this.innerTreeView.SelectedNodes[0] as UserTreeListNode;
                if (node == null)
                {
                    return;
                }//end of if

                // The results are collected into an ArrayList so they can be counted here and
                // handed to the viewer.
                ArrayList completedDictationsList = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Dictation.GetAllCompletedDictations(node.User));
                if (completedDictationsList.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("There are no Completed Dictations for " + node.User.FriendlyName + ".", DomainManager.Instance.Domain + " - Dictation Viewer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }//end of if
                CompletedDictationViewer completedViewer = new CompletedDictationViewer();
                // The MDI parent is set, before the data is assigned, only outside the dictation
                // desktop.
                if (!this.innerTreeView.dictationDesktop)
                {
                    completedViewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
                }//end of if

                completedViewer.CompletedUser = node.User;
                completedViewer.CompletedDictations = completedDictationsList;

                // Outside the dictation desktop the viewer is shown modelessly inside the MDI
                // parent; on the dictation desktop it is shown as a modal dialog.
                if (!this.innerTreeView.dictationDesktop)
                {
                    completedViewer.Show();
                }
                else
                {
                    completedViewer.ShowDialog();
                }//end of if
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("Failed to get all Completed Dictations.", DomainManager.Instance.Domain + " - View Completed Dictations - Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }//end of try-catch
        }
    }
}
