/*
 * Shows users in a Windows Forms tree, with active users under one top-level node and inactive
 * users under another, and builds a right-click menu whose commands depend on the type of the
 * selected node. InitializeData must be called to fill the tree. It then registers the control for
 * user notifications and keeps the cookie, which Dispose hands back. Each selection change refills
 * an optional properties list view with the selected user's details and roles. Commands are
 * enabled by permission checks against the user feature security model when it loads, and
 * otherwise stay enabled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
//--------------------------------
using CMS.Security;
using CMS.Ui.Util;
using CMS.Ui.Forms;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Ui.MenuCommands;
using CMS.Ui.User.MenuCommands;

namespace CMS.Ui.User.TreeView
{
    public class UserTreeView : BaseTreeView, INotificationSink
    {
        #region Data Members
        /// <summary>
        /// A value of -1 means no notification registration exists, so Dispose skips unregistering
        /// for a view whose InitializeData never ran.
        /// </summary>
        private int _cookie = -1;
        #endregion

        public ArrayList MenuCommands
        {
            get
            {
                // Both flags start true, so when no security model can be loaded every command
                // stays enabled.
                bool UPDATE = true;
                bool CREATE = true;

                IDataDrivenModel UserFeatureSecurity = TryGetUserFeatureSecurityModel();
                if (UserFeatureSecurity != null)
                {
                    // Permissions are checked for the logged-on user against the model's name,
                    // once per action.
                    UPDATE = RoleController.Instance.HasPermission(UserFeatureSecurity.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
                    CREATE = RoleController.Instance.HasPermission(UserFeatureSecurity.ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
                }
                ArrayList commands = new ArrayList();
                // With nothing selected an empty list comes back, so the popup shows no commands.
                if (SelectedNode == null)
                {
                    return new ArrayList(0);
                }

                // The type tests run in this order and the first match wins, so a node matching
                // several types gets only that branch's commands.
                if (SelectedNode is UsersTreeNode)
                {                    
                    CreateUserMenuCommand command = new CreateUserMenuCommand(this);
                    command.Enabled = CREATE;
                    commands.Add(command);
                }
                else if (SelectedNode is InactiveUserTreeNode)
                {                    
                    ActivateUserMenuCommand command = new ActivateUserMenuCommand(this);
                    command.Enabled = UPDATE;
                    commands.Add(command);
                }
                else if (SelectedNode is UserTreeNode)
                {
                    UserTreeNode node = (UserTreeNode)SelectedNode;
                    UsersMenuCommand ModifyCommand = new ModifyUserMenuCommand(this);
                    // Users listed in UserNames.ReadOnlyUsers get Modify and Deactivate disabled
                    // even when the UPDATE permission is granted.
                    ModifyCommand.Enabled = !UserNames.ReadOnlyUsers.Contains(node.User.Name) && UPDATE;
                    commands.Add(ModifyCommand);

                    UsersMenuCommand DeactivateCommand = new DeactivateUserMenuCommand(this);
                    DeactivateCommand.Enabled = !UserNames.ReadOnlyUsers.Contains(node.User.Name) && UPDATE;
                    commands.Add(DeactivateCommand);
                }

                return commands;
            }
        }

        /// <summary>
        /// Any exception while loading the model is logged and turned into null. MenuCommands
        /// treats null as having no security checks to apply.
        /// </summary>
        private IDataDrivenModel TryGetUserFeatureSecurityModel()
        {
            try { 
                return DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex); 
                //Security may not be enable, that's why no model exist.
                return null; 
            }
        }

        public ListView PropertiesListView
        {
            set { this.propertiesListView = value; }
        }

        /// <summary>
        /// Stays null until the setter is used, and InvalidateProperties does nothing while it is
        /// null.
        /// </summary>
        private ListView propertiesListView = null;

        public UserTreeView() : base()
        {
            CustomInitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters only when InitializeData obtained a cookie.
                if (_cookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(_cookie);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sorted keeps the nodes in order as they are added. The MouseUp hook is what opens the
        /// context menu.
        /// </summary>
        public void CustomInitializeComponent()
        {
            Sorted = true;

            this.MouseUp += new MouseEventHandler(OnPopup);
        }

        /// <summary>
        /// Scans only the direct children of the first top-level node, so it needs InitializeData
        /// to have run, because Nodes[0] throws on an empty tree. Checked nodes that are not
        /// UserTreeNode are skipped.
        /// </summary>
        public List<IUserInfo> CheckedUsers
        {
            get
            {
                List<IUserInfo> checkedUsers = new List<IUserInfo>();
                foreach (TreeNode tn in this.Nodes[0].Nodes)
                {
                    if (tn.Checked && tn is UserTreeNode)
                    {
                        checkedUsers.Add(((UserTreeNode)tn).User);
                    }
                }
                return checkedUsers;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            // Each selection change refreshes the properties view.
            this.InvalidateProperties();
        }

        public override void InvalidateProperties()
        {
            base.InvalidateProperties();

            if (propertiesListView == null)
            {
                return;
            }

            // A selected node that is not a UserTreeNode leaves the current list contents in
            // place.
            UserTreeNode userNode = SelectedNode as UserTreeNode;
            if (userNode == null)
            {
                return;
            }

            // BeginUpdate and EndUpdate hold back redraws while the list is cleared and refilled.
            // It gets four fixed rows, then one row per role holding its name and description.
            propertiesListView.BeginUpdate();
            propertiesListView.Items.Clear();
            propertiesListView.Items.Add(new ListViewItem(new string[] { "System Name", userNode.User.Name }));
            propertiesListView.Items.Add(new ListViewItem(new string[] { "Name", userNode.User.FriendlyName }));
            propertiesListView.Items.Add(new ListViewItem(new string[] { "User Initials", userNode.User.Initials }));
            propertiesListView.Items.Add(new ListViewItem(new string[] { "Email", userNode.User.Email }));

            foreach (UserRoleInfo role in userNode.User.UserRoles)
            {
                propertiesListView.Items.Add(
                    new ListViewItem(new string[] { role.Name, role.Description }));
            }

            propertiesListView.EndUpdate();
        }

        public void InitializeData()
        {
            UsersTreeNode rootNode = new UsersTreeNode();
            Nodes.Add(rootNode);
            // GetAllAndRelease turns the business iterator into a list, so it can be walked with
            // foreach.
            IList activeUsers = (IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllActiveUsers()));
            foreach (UserInfo aUserInfo in activeUsers)
            {
                UserTreeNode aUserTreeNode = new UserTreeNode();
                rootNode.Nodes.Add(aUserTreeNode);
                aUserTreeNode.User = aUserInfo;
            }
            InactiveUsersTreeNode inactiveUsersNode = new InactiveUsersTreeNode();
            Nodes.Add(inactiveUsersNode);
            IList inactiveUsers = (IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllInactiveUsers()));
            foreach (UserInfo aUserInfo in inactiveUsers)
            {
                InactiveUserTreeNode aUserTreeNode = new InactiveUserTreeNode();
                inactiveUsersNode.Nodes.Add(aUserTreeNode);
                aUserTreeNode.User = aUserInfo;
            }
            /// Sort the nodes alphabetically
            Sort();
            NotificationMgmtSession nsession = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
            // Registers for every notification type of the USER class. The returned cookie is kept
            // so Dispose can unregister it.
            _cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.USER.ToString(), NotificationType.ALL);
        }

        private void OnPopup(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu. The commands are rebuilt on each click, so
            // their enabled states match the current selection and permissions.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(this.MenuCommands);
            // The click position is in control coordinates and is converted to screen coordinates
            // for the popup.
            popup.TrackPopup(this, PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }


        #region INotificationSink Members

        public void OnEvent(ObjectEventArgs newEvent)
        {
            // Received events are only written to the debug log, and the tree is not changed.
            CMSLogger.Logger.Debug("Received event-" + newEvent.EventKey);                
        }

        #endregion
    }
}
