namespace CMS.Ui.User.MenuCommands
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using CMS.Business.Security.Shared;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Ui.Images;
    using CMS.Ui.User.TreeView;
    using CMS.User.Ui;
    using CMS.Ui.User.Wizards;
    /// <summary>
    /// Copy To New Role
    /// </summary>
    public class CopyToNewRoleMenuCommand : UserRolesMenuCommand
    {
        private UserManagementViewController _controller = null;
 
        /// <summary>
        /// Create the Copy To New Role 
        /// </summary>
        public CopyToNewRoleMenuCommand(UserManagementViewController controller, UserRoleTreeView userRoleTreeView) :
            base(userRoleTreeView)
        {
            _controller = controller;
            this.Text = "Copy To New User Role...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // This one catch covers the wizard, the copy and the tree update. Any exception is
            // logged and shown as one generic message.
            try
            {
                //
                // determine if the selected node is a Role
                //
                UserRoleTreeNode userRoleTreeNode = TreeView.SelectedNode as UserRoleTreeNode;

                //
                // not a Role, nothing to do
                //
                if (userRoleTreeNode == null)
                {
                    // The root "User Roles" node, or no selection, lands here.
                    return;
                }

                //
                // get the role to copy from
                //
                IUserRoleInfo sourceRole = userRoleTreeNode.UserRole;

                //
                // create a new Role for the destination
                //
                UserRoleWizard userRoleWizard = new UserRoleWizard();
                userRoleWizard.StartPosition = FormStartPosition.CenterScreen;

                // Only Cancel stops here; any other dialog result goes on to copy the permissions.
                if (userRoleWizard.ShowDialog() == DialogResult.Cancel)
                {
                    //
                    // nothing further to do
                    //
                    return;
                }

                //
                //create the destination Role
                //
                IUserRoleInfo destRole = userRoleWizard.UserRole;

                //
                // copy the RoleToFeatures from source to destination.  We can just get the string id of the Info, since we have already validated
                // that the source is correct
                //
                ReadOnlyCollection<IRoleToFeature> r2fs = _controller.GetRoleToFeatures(sourceRole.ID); 
                // The session is resolved once and reused for every permission link copied below.
                ISecurityMgmtSession securityMgmtSession = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
                
                // Each link keeps the source feature ID and permissions but takes the new role's
                // ID. A source role with no links gives a new role with no features. If a create
                // call throws partway, the links already created stay in place and the catch below
                // reports the error.
                foreach(IRoleToFeature r2f in r2fs)
                {
                    IRoleToFeature rtf = new RoleToFeature(destRole.ID, r2f.FeatureId, r2f.Permissions);
                    securityMgmtSession.CreateRoleToFeature(rtf);
                }
                //
                // add new UserRole to the tree
                //
                UserRoleTreeNode newRoleTreeNode = new UserRoleTreeNode();
                    
                // add the new UserRole to the tree view.  The root can be found in the zero index
                TreeView.Nodes[0].Nodes.Add(newRoleTreeNode); 			
                // This is set after the node is added. The setter takes the text from the role
                // name and keeps the same role reference.
                newRoleTreeNode.UserRole = destRole;

                // select the new UserRole
                TreeView.SelectedNode = newRoleTreeNode;
 
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show("An unexpected error occurred while attempting to create the role", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
