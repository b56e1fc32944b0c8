namespace CMS.Ui.User.TreeView
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Security;
    using CMS.Ui.Forms;
    using CMS.Ui.MenuCommands;
    using CMS.Business.Notification;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Ui.User.MenuCommands;
    using CMS.Ui.Util;
    using CMS.Business.DataDriven;
    using CMS.Business.Security.Shared;

    /// <summary>
    /// User Group Tree View
    /// </summary>
    public class UserGroupTreeView : BaseTreeView, INotificationSink
    {
        /// <summary>
        /// TryGetUserFeatureSecurityModel Method
        /// </summary>
        private IDataDrivenModel TryGetUserFeatureSecurityModel()
        {
            IDataDrivenModel securityModel = null;

            try
            {       
                // Any failure is logged and gives null, so the menu falls back to its defaults.
                securityModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER);
            }
            catch (Exception ex) 
            {
                CMSLogger.Logger.Error(ex);
            }

            return securityModel;
        }

        /// <summary>
        /// MenuCommands property
        /// </summary>
        public System.Collections.ArrayList MenuCommands
        {
            get
            {
                bool hasUpdatePermition = true;
                bool hasCreatePermition = true;

                IDataDrivenModel securityModel = TryGetUserFeatureSecurityModel();
                // With no model, both permissions stay true and the commands remain enabled.
                if (securityModel != null)
                {
                    hasUpdatePermition = RoleController.Instance.HasPermission(securityModel.ModelName, new []{ "UPDATE" },
                        Util.Authentication.Instance.LoggedOnUser.ID);
                    hasCreatePermition = RoleController.Instance.HasPermission(securityModel.ModelName, new []{ "CREATE" },
                        Util.Authentication.Instance.LoggedOnUser.ID);
                }

                System.Collections.ArrayList rootMenuCommands = new System.Collections.ArrayList();
                // An empty list is returned when nothing is selected, even though the permission
                // lookups above have already run.
                if (SelectedNode == null)
                {
                    return new System.Collections.ArrayList(0);
                }

                if (SelectedNode is UserGroupRootTreeNode)
                {
                    CreateUserGroupMenuCommand aCreateUserGroupMenuCommand = new CreateUserGroupMenuCommand(this);
                    aCreateUserGroupMenuCommand.Enabled = hasCreatePermition;
                    rootMenuCommands.Add(aCreateUserGroupMenuCommand);
                }
                else if (SelectedNode is UserGroupTreeNode)
                {
                    // The edit command gets the node's cloned group object, not the stored record.
                    EditUserGroupMenuCommand editMenuCommand = new EditUserGroupMenuCommand(this, (SelectedNode as UserGroupTreeNode).UserGroup);
                    editMenuCommand.Enabled = hasUpdatePermition;
                    rootMenuCommands.Add(editMenuCommand);
                }

                return rootMenuCommands;
            }
        }

        /// <summary>
        /// Get the checked user groups
        /// </summary>
        public List<IUserGroupInfo> CheckedGroups
        {
            get
            {
                List<IUserGroupInfo> checkedList = new List<IUserGroupInfo>();

                // loop through the child nodes of the root node adding the checked ones to the checked list
                foreach (TreeNode node in Nodes[0].Nodes)
                {
                    // Only direct children of the root at index 0 are checked. The root itself is
                    // never included.
                    if (node.Checked && node is UserGroupTreeNode)
                    {
                        checkedList.Add((node as UserGroupTreeNode).UserGroup);
                    }
                }

                return checkedList;
            }
        }

        /// <summary>
        /// -1 means no notification is registered. It stays -1 until InitializeData runs.
        /// </summary>
        private int _cookie = -1;


        /// <summary>
        /// Create the User Group Tree View
        /// </summary>
        public UserGroupTreeView()
        {

            // initialize the controls
            CustomInitializeComponent();
            
        }


        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing )
            {
                // Unregister is called only when Register has returned a cookie.
                if ( _cookie != -1 )
                {
                    BusinessAdapter.Instance.Notification.Unregister(_cookie);
                }
            }

            base.Dispose( disposing );
            
        }

        /// <summary>
        /// Custom Initialization
        /// </summary>
        public void CustomInitializeComponent()
        {
            // configure the base object
            //
            this.Sorted = true;
            this.MouseUp +=new MouseEventHandler(OnPopup);
        }

        /// <summary>
        /// OnAfterSelect Override
        /// </summary>
        /// <param name="e">TreeViewEventArgs</param>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            // refresh the properties
            this.InvalidateProperties();
        }

        /// <summary>
        /// OnRefresh
        /// </summary>
        public override void InvalidateProperties()
        {
            base.InvalidateProperties();
        }

        /// <summary>
        /// Initialize data
        /// </summary>
        public void InitializeData()
        {
            // first create a root node with which to associate the user groups
            UserGroupRootTreeNode userGroupRootTreeNode = new UserGroupRootTreeNode();
            // The root goes in at index 0. CheckedGroups and the menu commands read Nodes[0].
            Nodes.Add(userGroupRootTreeNode);

            // get all user groups to expose in this tree view
            List<IUserGroupInfo> groups = BusinessAdapter.Instance.User.GetAllUserGroups();

            // loop through adding a node for each group
            foreach(IUserGroupInfo group in groups)
            {
                UserGroupTreeNode userGroupTreeNode = new UserGroupTreeNode();
                userGroupRootTreeNode.Nodes.Add(userGroupTreeNode);
                // This is set after Add. The setter clones the group and sets the node text.
                userGroupTreeNode.UserGroup = group;
            }

            // sort the root node
            Sort();

            // setup notification for assoications
            NotificationMgmtSession session = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession),"NotificationMgmtSession");
            // The cookie is kept so Dispose can unregister this sink.
            _cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.USER_GROUP.ToString(), NotificationType.STANDARD);
        }


        /// <summary>
        /// On Popup Event handler
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            // see if the event is due to a right mouse click
            if ( e.Button != MouseButtons.Right )
            {
                return;
            }

            // create a popup menu and display
            PopupMenu contextMenu = new PopupMenu();
            // The list is rebuilt on every right-click, so permissions and selection are checked
            // again each time.
            contextMenu.MenuCommands.AddRange(MenuCommands);
            contextMenu.TrackPopup(this, this.PointToScreen(new System.Drawing.Point(e.X,e.Y)));

        }

        #region INotificationSink Members

        /// <summary>
        /// OnEvent
        /// </summary>
        /// <param name="newEvent"></param>
        public void OnEvent(ObjectEventArgs newEvent)
        {
        }

        #endregion
    }
}
