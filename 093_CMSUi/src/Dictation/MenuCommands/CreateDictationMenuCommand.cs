/*
 * Menu command that starts the dictation wizard for the user selected in the tree. It is enabled
 * only when the logged-on user holds the CREATE permission on Dictation. On click, only the first
 * selected node is used, and nothing happens unless that node is a user node. The wizard opens as
 * a modal dialog when no MDI parent is registered, and as an MDI child otherwise. Any exception is
 * logged and reported in a message box.
 */
using System;
using CMS.Ui.Dictation.TreeListView;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Ui.Dictation.Wizards;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Images;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// CreateDictationMenuCommand
	/// </summary>
	public class CreateDictationMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public CreateDictationMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            this.Text = "Assign...";
            // The permission is read once, at construction, so Enabled does not follow later role
            // changes for this instance.
            this.Enabled = RoleController.Instance.HasPermission("Dictation", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.CreateDictation;
        }

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                // Only the first selected node counts; 'as' yields null for a dictation node,
                // which ends the click quietly.
                UserTreeListNode node = this.innerTreeView.SelectedNodes[0] as UserTreeListNode;
                if (node == null)
                {
                    return;
                }//end of if

                DictationWizard dictationWizard = DictationWizard.GetInstance(node.User);

                // Without an MDI parent the wizard is shown modally; with one it becomes a child
                // window and is brought to the front.
                if (DesktopMdiParent.Instance.MdiParent == null)
                {
                    dictationWizard.ShowDialog();
                }
                else
                {
                    dictationWizard.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    dictationWizard.Show();
                    dictationWizard.BringToFront();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("Failed to Create the Dictation, the reason has been logged.", DomainManager.Instance.Domain + " - Create Dictation - Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }
    }
}
