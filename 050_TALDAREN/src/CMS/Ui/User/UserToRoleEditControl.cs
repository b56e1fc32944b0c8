/*
 * Lets a user's roles be edited through a checkbox role tree, beside a user tree and a user group
 * tree. Selecting a user enables the role tree and raises UserSelected. LoadRolesForUser then
 * stores the result of Clone as the current user and loads the role checks. Each check change
 * edits that stored user's role list under a lock and raises UserUpdated once the tree is loaded.
 * AddRole, UpdateRole and RemoveRole pass role changes to the tree on the UI thread.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Security;
using CMS.User.Ui;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui.Forms;
using CMS.Ui.User.TreeView;

#endregion

namespace CMS.Ui.User
{
    public class UserToRoleEditControl : UserControl, IUserToRoleView
    {
        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="UserToRoleEditControl" /> class.
        /// </summary>
        public UserToRoleEditControl()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        #endregion

        #region IUserToRoleView Members

        [field: NonSerialized]
        public event Action<IUserInfo> UserSelected;

        [field: NonSerialized]
        public event Action<IUserInfo> UserUpdated;

        public void AddRole(IUserRoleInfo userRoleInfo)
        {
            if(this.InvokeRequired)
            {
                // Invoke waits until the UI thread has run the update, because WinForms controls
                // may only be changed on the thread that created them.
                this.Invoke(new Action<IUserRoleInfo>(ThreadSafeAddRole), new object[]{userRoleInfo});
            }
            else
            {
                ThreadSafeAddRole(userRoleInfo);
            }
        }

        public void UpdateRole(IUserRoleInfo userRoleInfo)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new Action<IUserRoleInfo>(ThreadSafeUpdateRole), new object[]{userRoleInfo});
            }
            else
            {
                ThreadSafeUpdateRole(userRoleInfo);
            }
        }

        public void RemoveRole(IUserRoleInfo userRoleInfo)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new Action<IUserRoleInfo>(ThreadSafeDeleteRole), new object[]{userRoleInfo});
            }
            else
            {
                ThreadSafeDeleteRole(userRoleInfo);
            }
        }

        private void ThreadSafeAddRole(IUserRoleInfo userRoleInfo)
        {
            _userRoleTreeView.AddRole(userRoleInfo);
        }

        private void ThreadSafeUpdateRole(IUserRoleInfo userRoleInfo)
        {
            _userRoleTreeView.UpdateRole(userRoleInfo);
        }

        private void ThreadSafeDeleteRole(IUserRoleInfo userRoleInfo)
        {
            _userRoleTreeView.RemoveRole(userRoleInfo);
        }

        #endregion

        #region Event implementation

        private void OnRoleNodeBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // With no user loaded, or while the role tree is still loading, checks pass without
            // the read-only test, so loading roles in code is not blocked.
            if ((_currentUser == null) || !_userRoleTreeView.Loaded)
            {
                return;
            }
            if(UserNames.ReadOnlyUsers.Contains(_currentUser.Name))
            {
                MessageBox.Show(string.Format("The user {0} is read only and may not be edited", _currentUser.Name),
                                DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Cancelling keeps the check box as it was, and no AfterCheck follows, so the
                // read-only user's role list is never edited.
                e.Cancel = true;
            }
        }

        private void OnRoleNodeAfterCheck(object sender, TreeViewEventArgs e)
        {
            UserRoleTreeNode roleNode = e.Node as UserRoleTreeNode;
            if(roleNode == null || _currentUser == null)
            {
                return;
            }

            // -1 means the role is not yet in the current user's list.
            int indexToBeEdited = -1;
            // The same lock guards the swap in LoadRolesForUser, so a new user cannot replace
            // _currentUser partway through this edit.
            lock (_currentUserLocker)
            {
                foreach (IUserRoleInfo userRoleInfo in _currentUser.UserRoles)
                {

                    // Roles are matched by ID, not by reference.
                    if (userRoleInfo.ID == roleNode.UserRole.ID)
                    {
                        indexToBeEdited = _currentUser.UserRoles.IndexOf(userRoleInfo);
                        break;
                    }
                }


                // Example: roles [A (ID 3), B (ID 7)]; checking ID 7 finds index 1 and replaces
                // that entry with the tree's role object; unchecking ID 7 removes index 1, leaving
                // [A].
                if (e.Node.Checked)
                {
                        if (indexToBeEdited == -1)
                        {
                            _currentUser.UserRoles.Add(roleNode.UserRole);
                        }
                        else
                        {
                            _currentUser.UserRoles[indexToBeEdited] = roleNode.UserRole;
                        }

                    
                }
                else
                {
                        if (!(indexToBeEdited == -1))
                        {
                            _currentUser.UserRoles.RemoveAt(indexToBeEdited);
                        }
                 
                }
            }
            // Checks made while the tree is loading still edit _currentUser but raise no
            // UserUpdated; the event is raised outside the lock.
            if(_userRoleTreeView.Loaded && UserUpdated != null)
            {
                UserUpdated(_currentUser);
            }
        }

        #endregion

        #region Fields

        private UserRoleTreeView _userRoleTreeView = null;
        private UserTreeView _userTreeView = null;
        private Panel _pnlTreeView;
        private Splitter splitter1;
        private Panel panel1;
        private Panel panel3;
        private UserGroupTreeView userGroupsTreeView =null;
        private Splitter splitter2;
        private Panel panel2;
        private GroupBox gbGroups;

        /// <summary>
        /// Holds the result of Clone from LoadRolesForUser; the check handlers edit this object,
        /// and UserUpdated sends it out.
        /// </summary>
        private IUserInfo _currentUser = null;
        private object _currentUserLocker = new object();
        /// <summary>
        /// Makes InitializeData run once; later calls return early, so their enableControl argument
        /// is ignored.
        /// </summary>
        private bool _initialised = false;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Inherited functions

        public bool CheckBoxes
        {
            get
            {
                return _userRoleTreeView.CheckBoxes;
            }
            set
            {
                _userRoleTreeView.CheckBoxes = value;
            }
        }

        public void InitializeData(bool enableControl)
        {
            if(_initialised)
            {
                return;
            }
            _userTreeView.InitializeData();
            _userRoleTreeView.InitializeData(enableControl);
            userGroupsTreeView.InitializeData();
            _initialised = true;
        }

        #endregion

        /// <summary>
        ///   Runs a single time on initialisation
        /// </summary>
        private void CustomInitializeComponent()
        {
            _userRoleTreeView = new UserRoleTreeView();
            _userRoleTreeView.DisplayMenuCommands = false;
            _userRoleTreeView.Enabled = false;
            _userRoleTreeView.BeforeCheck += OnRoleNodeBeforeCheck;
            _userRoleTreeView.AfterCheck += OnRoleNodeAfterCheck;
            _userRoleTreeView.CheckBoxes = true;
            _userRoleTreeView.Dock = DockStyle.Fill;
            _pnlTreeView.Controls.Add(_userRoleTreeView);
            _userTreeView = new UserTreeView();
            _userTreeView.AfterSelect += OnUserTreeViewAfterNodeSelected;
            _userTreeView.Dock = DockStyle.Fill;
            panel2.Controls.Add(_userTreeView);

            this.userGroupsTreeView = new UserGroupTreeView();
            this.userGroupsTreeView.Dock = DockStyle.Fill;
            gbGroups.Controls.Add(userGroupsTreeView);
        }

        private void OnUserTreeViewAfterNodeSelected(object sender, TreeViewEventArgs e)
        {
            UserTreeNode userNode = e.Node as UserTreeNode;
            if(userNode == null)
            {
                // Selecting a node that is not a user disables the role tree, so no role can be
                // checked without a user; _currentUser is left as it was.
                _userRoleTreeView.Enabled = false;
                return;
            }

            _userRoleTreeView.Enabled = true;
            if (UserSelected != null)
            {
                UserSelected(userNode.User);
            }
        }

        public void LoadRolesForUser(IUserInfo userInfo)
        {
            lock (_currentUserLocker)
            {
                // The role tree is loaded from the argument, while the check handlers edit the
                // stored result of Clone.
                _currentUser = userInfo.Clone() as IUserInfo;
            }
            _userRoleTreeView.LoadRolesForUser(userInfo);
        }

        public void SetUserProperties(IUserInfo userInfo)
        {
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._pnlTreeView = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gbGroups = new System.Windows.Forms.GroupBox();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlTreeView
            // 
            this._pnlTreeView.Dock = System.Windows.Forms.DockStyle.Right;
            this._pnlTreeView.Location = new System.Drawing.Point(396, 0);
            this._pnlTreeView.Name = "_pnlTreeView";
            this._pnlTreeView.Size = new System.Drawing.Size(672, 578);
            this._pnlTreeView.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(393, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 578);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(393, 578);
            this.panel1.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbGroups);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 207);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(393, 371);
            this.panel3.TabIndex = 2;
            // 
            // gbGroups
            // 
            this.gbGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbGroups.Location = new System.Drawing.Point(0, 0);
            this.gbGroups.Name = "gbGroups";
            this.gbGroups.Size = new System.Drawing.Size(393, 371);
            this.gbGroups.TabIndex = 0;
            this.gbGroups.TabStop = false;
            this.gbGroups.Text = "User Groups";
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 204);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(393, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(393, 204);
            this.panel2.TabIndex = 0;
            // 
            // UserToRoleEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this._pnlTreeView);
            this.Name = "UserToRoleEditControl";
            this.Size = new System.Drawing.Size(1068, 578);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
