namespace CMS.Ui.User.TreeView
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using CMS.Ui.Forms;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.User.MenuCommands;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.User.Ui;
    using CMS.Security;

    /// <summary>
    /// User Role Tree View
    /// </summary>
    public class UserRoleTreeView : BaseTreeView
    {
        private ArrayList rootMenuCommands = new ArrayList();
        private ArrayList userRoleMenuCommands = new ArrayList();

        /// <summary>
        /// Is data loaded flag
        /// </summary>
        public bool Loaded { get; private set; }

        public bool DisplayMenuCommands { get; set; }

        /// <summary>
        /// User Management View Controller
        /// </summary>
        public UserManagementViewController Controller { get; set; }

        /// <summary>
        /// Menu Commands property
        /// </summary>
        public ArrayList MenuCommands
        {
            get
            {
                ArrayList list = new ArrayList();
                if ( SelectedNode == null )
                {
                    return new ArrayList(0);
                }

                // The root offers only Create. Every other selection is treated as a role node.
                if ( SelectedNode is UserRolesTreeNode )
                {
                    MenuCommands.UserRolesMenuCommand createRole = new CreateUserRoleMenuCommand(this);
                    list.Add(createRole);
                }
                else
                {
                    // A selection that is not a UserRoleTreeNode gives null, and reading its role
                    // below would throw.
                    UserRoleTreeNode node = (SelectedNode as UserRoleTreeNode);
                    UserRolesMenuCommand deleteRole = new DeleteUserRoleMenuCommand(this);
                    // Delete is disabled for any role whose name is in NonDeleteableRoles.
                    deleteRole.Enabled = !UserRoles.NonDeleteableRoles.Contains(node.UserRole.Name);

                    // Copy is offered only when a controller has been supplied, because the copy
                    // command reads role features through it.
                    if (Controller != null)
                    {
                        list.Add(new CopyToNewRoleMenuCommand(Controller, this));
                    }

                    list.Add(deleteRole);
                }

                return list;
            }
        }

        /// <summary>
        /// Get the checked roles
        /// </summary>
        public ArrayList CheckedUserRoles
        {
            get
            {
                // get all the roles that are checked
                ArrayList list = new ArrayList();
                // The loop variable casts every child of the root, so any non-role child would
                // throw InvalidCastException.
                foreach ( UserRoleTreeNode node in Nodes[0].Nodes )
                {
                    if ( node.Checked )
                    {
                        list.Add(node.UserRole);
                    }
                }

                return list;
            }
            set
            {
                // get the passed in checked roles
                foreach ( UserRoleInfo role in value )
                {
                    // loop through all the nodes and attempt to find the one with the id of the
                    // checked role
                    foreach ( UserRoleTreeNode node in Nodes[0].Nodes )
                    {
                        // Roles are matched by ID. The first match ends the inner loop, and roles
                        // with no matching node are ignored.
                        if ( node.UserRole.ID == role.ID )
                        {
                            node.Checked = true;
                            // This scrolls and expands as needed so the checked role is on screen.
                            node.EnsureVisible(); // force the treeview to show the user a checked item
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create the User Role Tree view
        /// </summary>
        public UserRoleTreeView()
        {
            CustomInitializeComponent();
        }

        /// <summary>
        /// Custom Initialization
        /// </summary>
        public void CustomInitializeComponent()
        {
            DisplayMenuCommands = true;

            // configure the base object
            //
            this.Sorted = true;
            this.MouseUp += new MouseEventHandler(OnPopup);

            // register for after check events
            this.AfterCheck +=new TreeViewEventHandler(OnAfterNodeChecked);
        }

        /// <summary>
        /// Add a user role to the tree view
        /// </summary>
        /// <param name="userRoleInfo">user role to add</param>
        public void AddRole(IUserRoleInfo userRoleInfo)
        {
            // Without the root node there is nowhere to add the role, so the call does nothing.
            if (this.Nodes.Count == 0)
            {
                return;
            }

            // Nodes[0] is taken to be the roles root built by InitializeData.
            UserRolesTreeNode rolesNode = Nodes[0] as UserRolesTreeNode;
            UserRoleTreeNode userRoleTreeNode = new UserRoleTreeNode();
            userRoleTreeNode.UserRole = userRoleInfo;
            rolesNode.Nodes.Add(userRoleTreeNode);

            // The tree is re-sorted so the new role takes its name position.
            this.Sort();
        }

        public void UpdateRole(IUserRoleInfo userRoleInfo)
        {
            if (this.Nodes.Count == 0)
            {
                return;
            }

            UserRolesTreeNode rolesNode = Nodes[0] as UserRolesTreeNode;
            UserRoleTreeNode update = null;
            foreach (TreeNode node in rolesNode.Nodes)
            {
                if (node is UserRoleTreeNode)
                {
                    UserRoleTreeNode urNode = node as UserRoleTreeNode;
                    // Nodes with no role assigned are skipped instead of causing a null
                    // dereference.
                    if (urNode != null && urNode.UserRole != null && urNode.UserRole.ID == userRoleInfo.ID)
                    {
                        update = urNode;
                        break;
                    }
                }
            }

            // An unknown ID leaves the tree as it is.
            if (update != null)
            {
                // The setter also updates the node text to the new name.
                update.UserRole = userRoleInfo;
            }
        }

        /// <summary>
        /// remove a user role to the tree view
        /// </summary>
        /// <param name="userRoleInfo">user role to remove</param>
        public void RemoveRole(IUserRoleInfo userRoleInfo)
        {
            if (this.Nodes.Count == 0)
            {
                return;
            }

            UserRolesTreeNode rolesNode = Nodes[0] as UserRolesTreeNode;
            UserRoleTreeNode delete = null;
            foreach (TreeNode node in rolesNode.Nodes)
            {
                if (node is UserRoleTreeNode)
                {
                    UserRoleTreeNode urNode = node as UserRoleTreeNode;
                    if (urNode != null && urNode.UserRole != null && urNode.UserRole.ID == userRoleInfo.ID)
                    {
                        delete = urNode;
                        break;
                    }
                }
            }

            // An unknown ID leaves the tree as it is.
            if (delete != null)
            {
                rolesNode.Nodes.Remove(delete);
            }
        }

        /// <summary>
        /// Initialize the treeview data
        /// </summary>
        /// <param name="enableControl">Enable the contorl if true</param>
        public void InitializeData(bool enableControl)
        {
            // Loaded stays false during the rebuild so AfterCheck does not cascade checks.
            Loaded = false;

            // first clear all the nodes
            Nodes.Clear();

            // first create a node with a UserRolesTreeNode
            UserRolesTreeNode treeNode = new UserRolesTreeNode();
            // The root is always at index 0, which every other member depends on.
            Nodes.Add(treeNode);

            // get all the roles and add tree veiw nodes representing them
            ArrayList roles = IteratorUtil.GetAllAndRelease(CMS.Ui.Util.BusinessAdapter.Instance.User.GetAllUserRoles());
            // Each item is cast to UserRoleInfo, so any other IUserRoleInfo type would throw here.
            foreach ( UserRoleInfo role in roles )
            {
                // add a new tree node for this item to the root node
                UserRoleTreeNode node = new UserRoleTreeNode();
                treeNode.Nodes.Add(node);
                node.UserRole = role;
            }

            // expand the user roles
            treeNode.Expand();

            // determine if the control should be enabled
            Enabled = enableControl;

            // sort the user roles
            this.Sort();

            // Checkbox cascading is enabled again only after the tree is fully built.
            Loaded = true;
        }

        /// <summary>
        /// Load the tree view with data of the passed user info
        /// </summary>
        /// <param name="userInfo">user data to seed the tree view</param>
        public void LoadRolesForUser(IUserInfo userInfo)
        {
            try
            {
                Loaded = false;
                // InitializeData must run first, or Nodes[0] does not exist.
                Nodes[0].Text = "User Roles: " + userInfo.FriendlyName;

                foreach ( UserRoleTreeNode node in Nodes[0].Nodes )
                {
                    // Roles are matched by name here, not by ID as in CheckedUserRoles.
                    node.Checked = userInfo.HasRole(node.UserRole.Name);
                }
                Enabled = true;
            }
            finally
            {
                // The finally block restores Loaded even if a lookup throws, so cascading does not
                // stay switched off.
                Loaded = true;
            }
        }


        /// <summary>
        /// On popup event handler
        /// </summary>
        /// <param name="sender">UserRoleTreeView object</param>
        /// <param name="e">MouseEventArgs object</param>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            // see if the event is due to a right mouse click
            if ( e.Button != MouseButtons.Right )
            {
                return;
            }

            // With DisplayMenuCommands false, right-clicks show nothing.
            if (DisplayMenuCommands)
            {
                // create a popup menu and display
                PopupMenu contextMenu = new PopupMenu();
                contextMenu.MenuCommands.AddRange(MenuCommands);

                contextMenu.TrackPopup(this, this.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
            }
        }

        /// <summary>
        /// On after node checked event handler
        /// </summary>
        /// <param name="sender">UserRoleTreeView object</param>
        /// <param name="e">TreeViewEventArgs object</param>
        private void OnAfterNodeChecked(object sender, TreeViewEventArgs e)
        {
            // Checks made during loading do not cascade.
            if ( !Loaded ) return;

            //
            // if the node is the root node containing all the roles, loop through the child nodes checking
            // all to the state of the root
            //
            if ( e.Node is UserRolesTreeNode )
            {
                foreach ( TreeNode child in e.Node.Nodes )
                {
                    // Setting a child raises AfterCheck again, but a child is not the root, so the
                    // cascade goes only one level deep.
                    child.Checked = e.Node.Checked;
                }
            }
        }
    }
}
