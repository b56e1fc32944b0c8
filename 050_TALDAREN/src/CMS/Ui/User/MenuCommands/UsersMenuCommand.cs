namespace CMS.Ui.User.MenuCommands
{
    using System;
    using System.Windows.Forms;
    using CMS.Ui.Images;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.User.TreeView;
    using CMS.Ui.User.Wizards;
    using CMS.Business.Exceptions;
    using CMS.Business.Util;
    using CMS.Business.User;
    using CMS.Business.Domain;


    /// <summary>
    /// User Menu Command
    /// </summary>
    public class UsersMenuCommand : CMSMenuCommand
    {
        private UserTreeView userTreeView = null;

        public UserTreeView TreeView
        {
            set { userTreeView = value; }
            get { return userTreeView; }
        }

        public UsersMenuCommand(UserTreeView userTreeView)
        {
            this.userTreeView = userTreeView;
        }
    }
    /// <summary>
    /// Create User
    /// </summary>
    public class CreateUserMenuCommand : UsersMenuCommand
    {
        /// <summary>
        /// Create the Create User Menu Command
        /// </summary>
        public CreateUserMenuCommand(UserTreeView userTreeView) :
            base(userTreeView)
        {
            this.Text = "Create New User...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            UserWizard userWizard = new UserWizard();
            userWizard.StartPosition = FormStartPosition.CenterScreen;

            // Any result other than OK, Cancel included, leaves the tree unchanged.
            if ( userWizard.ShowDialog() != DialogResult.OK )
            {
                //
                // nothing to do
                //
                return;
            }

            // add new service team to the tree
            UserTreeNode newUserTreeNode = new UserTreeNode();
			
            // add the new user to the tree view.  The root can be found in the zero index
            TreeView.Nodes[0].Nodes.Add(newUserTreeNode); 			
            // This is set after Add. The setter stores a clone, so later changes to the wizard's
            // user object do not reach the node.
            newUserTreeNode.User = userWizard.User;
        }
    }

    /// <summary>
    /// Modify User
    /// </summary>
    public class ModifyUserMenuCommand : UsersMenuCommand
    {
        /// <summary>
        /// Create the Modify User Menu Command
        /// </summary>
        public ModifyUserMenuCommand(UserTreeView userTreeView) :
            base(userTreeView)
        {
            this.Text = "Modify User...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // get the user corresopnding with this node
            UserTreeNode userTreeNode = TreeView.SelectedNode as UserTreeNode;

            if ( userTreeNode == null )
            {
                return;
            }

            // get the full user
            IUserMgmtSession userMgmtSession = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
            // The full record is reloaded by ID, so the wizard edits that record and not the
            // node's cached copy.
            IUserInfo user = userMgmtSession.GetUserByID(userTreeNode.User.ID);
            
            // create the wizard
            UserWizard userWizard = new UserWizard(user);
            userWizard.StartPosition = FormStartPosition.CenterScreen;

            if ( userWizard.ShowDialog() != DialogResult.OK )
            {
                //
                // nothing to do
                //
                return;
            }

            // assign the updated user information 
            userTreeNode.User = userWizard.User;

            // This refreshes the property display so it shows the edited user.
            this.TreeView.InvalidateProperties();

        }
    }
    /// <summary>
    /// Deactivate User
    /// </summary>
    public class DeactivateUserMenuCommand : UsersMenuCommand
    {
        /// <summary>
        /// Create the DeactiveUser Menu Command
        /// </summary>
        public DeactivateUserMenuCommand(UserTreeView userTreeView) :
            base(userTreeView)
        {
            this.Text = "Deactivate User";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // get the user corresopnding with this node
            UserTreeNode userTreeNode = TreeView.SelectedNode as UserTreeNode;

            if ( userTreeNode == null )
            {
                return;
            }

            // set active mode to false
            userTreeNode.User.Active = false;

            try
            {
                // get the user session 
                IUserMgmtSession userMgmtSession = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;

                // A false return or a ValidationException ends the command before the node moves
                // between branches. Other exception types are not caught here.
                if ( !userMgmtSession.UpdateUser(userTreeNode.User) )
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("Failed to modify the User.", DomainManager.Instance.Domain + " - Modify User Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch ( ValidationException ex )
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show(ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // remove the user from the active node
            userTreeNode.Remove();

            // add the user to the inactive node
            InactiveUserTreeNode inactiveUserTreeNode = new InactiveUserTreeNode();
            // The setter stores a clone of the user whose Active flag was just cleared.
            inactiveUserTreeNode.User = userTreeNode.User;
            // Index 1 is taken to be the "Inactive Users" root, and index 0 the active root.
            TreeView.Nodes[1].Nodes.Add(inactiveUserTreeNode);

            // refresh the properties
            this.TreeView.InvalidateProperties();

            // sort the tree contents
            TreeView.Sort();
        }
    }
    /// <summary>
    ///  ActivateUser
    /// </summary>
    public class ActivateUserMenuCommand : UsersMenuCommand
    {
        /// <summary>
        /// Create the ActivateUser Menu Command
        /// </summary>
        public ActivateUserMenuCommand(UserTreeView userTreeView) :
            base(userTreeView)
        {
            this.Text = "Activate User...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // get the user corresopnding with this node
            UserTreeNode userTreeNode = TreeView.SelectedNode as UserTreeNode;

            if ( userTreeNode == null )
            {
                return;
            }

            // set active mode to true
            userTreeNode.User.Active = true;


            // A LicenseException here means the active-user limit is reached. It gets its own
            // message before the general catch.
            try
            {
                IUserMgmtSession userMgmtSession = SessionResolver.Resolve(
                                                                typeof (IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
                if ( !userMgmtSession.UpdateUser(userTreeNode.User) )
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("Failed to modify the User.", DomainManager.Instance.Domain + " - Modify User Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch(ValidationException ex)
            {
                CMSLogger.Logger.Error(ex);

                // display a messgebox with the error message from the validation exception
                MessageBox.Show(ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            catch(CMS.Business.Exceptions.LicenseException ex)
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show("Failed to activate the user as the number of active users is currently at the maximum allowed by the current license. Please contact Customer Support for additional assistance.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            catch(Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to activate user.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
 

            // remove the user from the inactive node
            userTreeNode.Remove();

            // add the user to the active node
            UserTreeNode activeUserTreeNode = new UserTreeNode();
            activeUserTreeNode.User = userTreeNode.User;
            // Index 0 is taken to be the "Active Users" root.
            TreeView.Nodes[0].Nodes.Add(activeUserTreeNode);

            this.TreeView.InvalidateProperties();

            // sort the tree contents
            TreeView.Sort();
        }
    }

    /// <summary>
    /// Delete User
    /// </summary>
    public class DeleteUserMenuCommand : UsersMenuCommand
    {
        /// <summary>
        /// Create the Delete User Menu Command
        /// </summary>
        public DeleteUserMenuCommand(UserTreeView userTreeView) :
            base(userTreeView)
        {
            this.Text = "Delete User...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // get the user corresopnding with this node
            var userTreeNode = TreeView.SelectedNode as UserTreeNode;

            if ( userTreeNode == null )
            {
                return;
            }

            var dr = MessageBox.Show("Are you sure you want to permanently Delete the user '" + userTreeNode.User.FriendlyName + "', doing so " +
                "may have an undesirable effect on the Database.", DomainManager.Instance.Domain, MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question);
            // Only Yes goes on to delete.
            if (dr == DialogResult.No)
            {
                return;
            }

            var userMgmtSession = SessionResolver.Resolve(
                typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
            // The tree changes only when DeleteUser reports success, and then only for a node
            // under the active root at index 0.
            if ( !userMgmtSession.DeleteUser(userTreeNode.User) )
            {
                MessageBox.Show("A problem occurred while attempting to Delete the User '" + userTreeNode.User.FriendlyName + "'.",
                                DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                //  remove user from treeview
                TreeView.Nodes[0].Nodes.Remove(userTreeNode);
            }
        }
    }
}
