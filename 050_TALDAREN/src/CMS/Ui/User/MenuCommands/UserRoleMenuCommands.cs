/*
 * Context-menu commands for a user-role tree view. A shared base class keeps the tree view that a
 * command acts on. The create command runs the role wizard and adds the result under the tree's
 * root node. The delete command removes the selected role after the user confirms. The wizard does
 * the creation and sends its own notification, so the create command only updates the tree. The
 * delete command calls the business layer itself, publishes the delete notification and only then
 * removes the node.
 */
using System;

using CMS.Ui.Util;
using CMS.Business.Domain;

namespace CMS.Ui.User.MenuCommands
{
	public class UserRolesMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
	{
        /// <summary>
        /// The UserRoleTreeView that owns the menu from which this command originated.
        /// This should always be set to provide access to the UserRole a user may wish to act on.
        /// </summary>
        public TreeView.UserRoleTreeView TreeView
        {
            get { return userRoleTreeView; }
            set { userRoleTreeView = value; }
        }
        /// <summary>
        /// Both subclasses dereference this on click without a check, so it must be set before
        /// OnClick runs; the public setter lets the owning tree view replace it later.
        /// </summary>
        TreeView.UserRoleTreeView userRoleTreeView = null;

        public UserRolesMenuCommand(TreeView.UserRoleTreeView userRoleTreeView)
            : base()
        {
            this.userRoleTreeView = userRoleTreeView;
        }
	}

	public class CreateUserRoleMenuCommand : UserRolesMenuCommand
	{
        public CreateUserRoleMenuCommand(TreeView.UserRoleTreeView userRoleTreeView)
            : base(userRoleTreeView)
		{
			Text = "Create New User Role...";
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			try
			{
				Wizards.UserRoleWizard wiz = new CMS.Ui.User.Wizards.UserRoleWizard();
				wiz.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				// Any result other than Cancel counts as success, because the wizard has already
				// created the role and published the create notification by the time it returns
				// OK.
				if(wiz.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				{
					return;
				}
                
                // Add the new node to the tree, beneath the root (last position)
                TreeView.UserRoleTreeNode newNode = new TreeView.UserRoleTreeNode();
                // Needs the tree to have at least one root node; the new node is appended as the
                // last child of that root.
                TreeView.Nodes[0].Nodes.Add(newNode);
                newNode.UserRole = wiz.UserRole;
			}
            catch (Exception ex)
            {
                // Failures in this command are only logged; the user sees no message.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}
		}
	}

	public class DeleteUserRoleMenuCommand : UserRolesMenuCommand
	{
        public DeleteUserRoleMenuCommand(TreeView.UserRoleTreeView userRoleTreeView)
            : base(userRoleTreeView)
		{
            Text = "Delete User Role...";
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			try
			{
                // The as cast gives null when nothing is selected or the selection is another node
                // type, and the command then does nothing.
                TreeView.UserRoleTreeNode node = TreeView.SelectedNode as TreeView.UserRoleTreeNode;
                if (node == null)
                {
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show(System.String.Format("Are you sure you want to permanently delete the user role {0}?", node.UserRole),
					DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

				// A false return gets the in-use hint, and a thrown UserRoleInUseException is
				// handled separately below; the notification and node removal run only when this
				// call succeeds.
				if (!Util.BusinessAdapter.Instance.User.DeleteUserRole(node.UserRole))
                {
                    System.Windows.Forms.MessageBox.Show("A problem occurred while attempting to Delete the User Role '" + node.UserRole.Name + 
                        "', check to ensure that this Role is not currently being used by a User.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                
                // Publish the event that we've deleted the role
				Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.USER_ROLE.ToString(), CMS.Business.Notification.NotificationType.DELETE, node.UserRole));
                
                // Remove the node from the tree
                TreeView.Nodes[0].Nodes.Remove(node);
			}
			catch(CMS.Business.Exceptions.UserRoleInUseException)
			{
                System.Windows.Forms.MessageBox.Show("This user role is currently in use and may not be deleted",
					DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				// Any other failure is logged and reported, and the node stays in the tree.
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
				System.Windows.Forms.MessageBox.Show("An unexpected error occurred while attempting to delete the role",
					DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
	}
}
