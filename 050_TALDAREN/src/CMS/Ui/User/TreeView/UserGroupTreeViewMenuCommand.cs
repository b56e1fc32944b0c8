namespace CMS.Ui.User.TreeView
{
    using System;
    using System.Windows.Forms;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.User.Wizards;
    using CMS.Business.User;

    /// <summary>
    /// User Menu Command
    /// </summary>
    public class UserGroupMenuCommand : CMSMenuCommand
    {
        private UserGroupTreeView userGroupTreeView = null;

        public UserGroupTreeView TreeView
        {
            set { userGroupTreeView = value; }
            get { return userGroupTreeView; }
        }

        public UserGroupMenuCommand(UserGroupTreeView userGRoupTreeView)
        {
            userGroupTreeView = userGRoupTreeView;
        }
    }

    /// <summary>
    /// Create User Group
    /// </summary>
    public class CreateUserGroupMenuCommand : UserGroupMenuCommand
    {
        /// <summary>
        /// Create the Create User Menu Command
        /// </summary>
        public CreateUserGroupMenuCommand(UserGroupTreeView userGroupTreeView) :
            base(userGroupTreeView)
        {
            this.Text = "Create New User Group...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick (EventArgs e)
        {
            base.OnClick(e);

			// An ID of -1, an empty name and an empty member list seed a group that does not exist
			// yet.
			IUserGroupInfo aUserGroup = new UserGroupInfo(
                -1, 
                string.Empty, 
                new System.Collections.Generic.List<int>() );

			UserGroupWizard aWizard = new UserGroupWizard();
            // The wizard is given the seed group. The group it returns after OK is what goes into
            // the tree.
            aWizard.UserGroup = aUserGroup;

            aWizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			if ( aWizard.ShowDialog() != DialogResult.OK )
            {
                //
                // nothing to do
                //
                return;
            }

			// add new service team to the tree
			UserGroupTreeNode aNode = new UserGroupTreeNode();
			
            // add the new user group to the tree view.  The root can be found in the zero index
			TreeView.Nodes[0].Nodes.Add(aNode); 			
			// This is set after Add. The setter clones the group and takes the text from its name.
			aNode.UserGroup = aWizard.UserGroup;
        }
    }

    /// <summary>
    /// Edit User Group
    /// </summary>
    public class EditUserGroupMenuCommand : UserGroupMenuCommand
    {
        private IUserGroupInfo userGroupInfo = null;

        /// <summary>
        /// Create the Modify User Menu Command
        /// </summary>
        public EditUserGroupMenuCommand(UserGroupTreeView userGroupTreeView, IUserGroupInfo userGroup) :
            base(userGroupTreeView)
        {
            // This keeps the group object captured when the menu was built, so later selection
            // changes do not affect it.
            userGroupInfo = userGroup;
            this.Text = "Edit User Group...";
        }

        /// <summary>
        /// On Click Event Handler
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
                
            // create the wizard
            UserGroupWizard wizard = new UserGroupWizard();
            wizard.UserGroup = this.userGroupInfo;


            wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            if ( wizard.ShowDialog() != DialogResult.OK )
            {
                //
                // nothing to do
                //
                return;
            }

            // refresh the edited node so its text and sort position follow the new name
            UserGroupTreeNode aNode = TreeView.SelectedNode as UserGroupTreeNode;
            if ( aNode != null )
            {
                aNode.UserGroup = wizard.UserGroup;
                TreeView.Sort();
            }
        }
    }
}
