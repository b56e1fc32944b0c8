/*
 * Lays out three tree views in designer panels and turns tree clicks into events. The role tree
 * raises RoleSelected with the chosen role. Callers then fill the feature tree with
 * LoadFeaturesForRole and the users list with LoadUsersForRole. In the feature tree, toggling a
 * CRUD node raises RoleToFeatureUpdated for the current role and the parent feature. Toggling a
 * feature node sets its child nodes to the same state. Edits to read-only roles are refused in
 * BeforeCheck.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using CMS.Security;
using CMS.User.Ui;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Security;
using CMS.Ui.User.TreeView;
using CMS.Ui.Util;

#endregion

namespace CMS.Ui.User
{
    /// <summary>
    ///   The main Role management view
    /// </summary>
    public class CMSRoleManagementControl : UserControl, IRoleToFeatureView
    {
        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="TALDARENRoleManagementControl" /> class.
        /// </summary>
        public CMSRoleManagementControl(UserManagementViewController controller)
        {
            // Controller is set before the child trees exist, so the setter skips the still-null
            // role tree here; CustomInitializeComponent then copies this value into the role tree
            // it creates.
            Controller = controller;
            // InitializeComponent must run first: CustomInitializeComponent adds the trees into
            // the designer panels, which are null until then.
            InitializeComponent();
            CustomInitializeComponent();
        }

        internal UserManagementViewController Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
                // Forwarding to the role tree keeps it using the same controller when the property
                // is reassigned after construction.
                if(_userRoleTreeView != null)
                {
                    _userRoleTreeView.Controller = value;
                }
            }
        }

        #endregion

        #region Event implementation

        #region IRoleToFeatureView Members

        [field: NonSerialized]
        public event Action<IUserRoleInfo> RoleSelected;

        [field: NonSerialized]
        public event Action<IRoleToFeature> RoleToFeatureUpdated;

        #endregion

        #endregion

        #region Fields

        #region IRoleToFeatureView Members

        public void LoadFeaturesForRole(IUserRoleInfo userRoleInfo, ReadOnlyCollection<IRoleToFeature> rolesToFeatures)
        {
            _featureTreeView.LoadFeaturesForRole(userRoleInfo, rolesToFeatures);
        }

        public void LoadUsersForRole(IUserRoleInfo userRoleInfo, List<IUserInfo> usersForRole)
        {
            // Nodes[0] is the single root node added at the end of CustomInitializeComponent;
            // every user for the role is listed beneath it.
            TreeNode parentNode = _usersForRoleTreeView.Nodes[0];
            // Clearing first drops the users of the previously shown role, so the list holds only
            // usersForRole.
            parentNode.Nodes.Clear();
            parentNode.Text = "Users for role "+userRoleInfo.Name;

            var allActiveUsers = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllActiveUsers());

            foreach (IUserInfo user in usersForRole)
            {
                TreeNode node = new TreeNode(user.Name);
                // Setting both indices keeps the same icon whether or not the node is selected.
                node.ImageIndex = node.SelectedImageIndex = CMSImageList.Instance.User;
                parentNode.Nodes.Add(node);
               
            }
            parentNode.Expand();
        }
        #endregion

        private Panel _panelFeatures;
        private FeatureCrudTreeView _featureTreeView = null;
        private BaseTreeView _usersForRoleTreeView = null;
        private UserRoleTreeView _userRoleTreeView = null;
        private Splitter splitter2;
        private Panel _panelRoles;
        private Panel _panelFeatureTreeView;
        private Panel _panelUsersToRoles;
        private Splitter splitter1;
        private UserManagementViewController _controller = null;
        private Panel _panelRoleTreeView;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Methods

        #region Helpers

        private void CustomInitializeComponent()
        {
            _userRoleTreeView = new UserRoleTreeView();
            _userRoleTreeView.Controller = Controller;
            _userRoleTreeView.AfterSelect += OnRoleTreeViewNodeClick;
            _userRoleTreeView.Dock = DockStyle.Fill;
            _panelRoleTreeView.Controls.Add(_userRoleTreeView);

            _userRoleTreeView.InitializeData(true);

            _featureTreeView = new FeatureCrudTreeView();
            _featureTreeView.BeforeCheck += OnFeatureTreeViewBeforeCheck;
            _featureTreeView.AfterCheck += OnFeatureTreeViewAfterCheck;
            _featureTreeView.Dock = DockStyle.Fill;
            _panelFeatureTreeView.Controls.Add(_featureTreeView);

            _featureTreeView.InitializeData();
            _featureTreeView.Sort();

            _usersForRoleTreeView = new UserTreeView();
            _usersForRoleTreeView.ImageList = CMSImageList.Instance.Icons;
            _usersForRoleTreeView.Dock = DockStyle.Fill;

            _panelUsersToRoles.Controls.Add(_usersForRoleTreeView);

            TreeNode usersForRoletreeNode = new TreeNode("Users for role: ");
            usersForRoletreeNode.ImageIndex = usersForRoletreeNode.SelectedImageIndex = CMSImageList.Instance.User;

            _usersForRoleTreeView.Nodes.Add(usersForRoletreeNode);
        }

        private void OnFeatureTreeViewBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // While the feature tree is loading, or before any role is loaded, checks pass without
            // the read-only test, so filling the tree in code is never blocked.
            if((_featureTreeView == null) || (_featureTreeView._loading) ||
               (_featureTreeView.CurrentRole == null))
            {
                return;
            }
            if(UserRoles.ReadOnlyRoles.Contains(_featureTreeView.CurrentRole.Name))
            {
                // Cancelling here leaves the check box unchanged and no AfterCheck follows, so no
                // RoleToFeatureUpdated is raised for a read-only role.
                e.Cancel = true;
                MessageBox.Show(
                    string.Format("The {0} role is read only and may not be edited", _featureTreeView.CurrentRole.Name),
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void OnFeatureTreeViewAfterCheck(object sender, TreeViewEventArgs e)
        {
            if((_featureTreeView == null) || (_featureTreeView._loading))
            {
                return;
            }
            if(e.Node is FeatureCRUDTreeNode)
            {
                FeatureTreeNode parentFeatureNode = e.Node.Parent as FeatureTreeNode;
                // Check if a crud node not a feature node
                if(parentFeatureNode != null && RoleToFeatureUpdated != null && _featureTreeView.CurrentRole != null)
                {
                    // The event carries the parent feature node's CrudTypes value, not just the
                    // toggled flag.
                    RoleToFeatureUpdated(new RoleToFeature(_featureTreeView.CurrentRole.ID, parentFeatureNode.Feature.Id,
                                                                          parentFeatureNode.CrudTypes));
                }
            }
            else if(e.Node is FeatureTreeNode)
            {
                // BeginUpdate/EndUpdate hold repainting while several child nodes change at once.
                e.Node.TreeView.BeginUpdate();
                //when you check a feature - check all it's crud flags
                RecursiveCheckAllChildNodes(e.Node, e.Node.Checked);
                // Each child's Checked change raises AfterCheck again through the CRUD branch
                // above. For example, checking a feature with four CRUD children raises
                // RoleToFeatureUpdated four times.
                e.Node.TreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Only direct children are set; the loop does not descend into grandchildren.
        /// </summary>
        private void RecursiveCheckAllChildNodes(TreeNode node, bool check)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Checked = check;
            }
        }

        private void OnRoleTreeViewNodeClick(object sender, TreeViewEventArgs e)
        {
            UserRoleTreeNode roleNode = e.Node as UserRoleTreeNode;
            // Clicks on nodes that are not role nodes raise no event.
            if(roleNode == null)
            {
                return;
            }
            if (RoleSelected != null)
            {
                RoleSelected(roleNode.UserRole);
            }
        }
      #endregion Helpers

        #endregion

        #region Component Designer generated code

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

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._panelFeatures = new System.Windows.Forms.Panel();
            this._panelFeatureTreeView = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this._panelRoles = new System.Windows.Forms.Panel();
            this._panelRoleTreeView = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._panelUsersToRoles = new System.Windows.Forms.Panel();
            this._panelFeatures.SuspendLayout();
            this._panelRoles.SuspendLayout();
            this.SuspendLayout();
            //
            // _panelFeatures
            //
            this._panelFeatures.Controls.Add(this._panelFeatureTreeView);
            this._panelFeatures.Dock = System.Windows.Forms.DockStyle.Right;
            this._panelFeatures.Location = new System.Drawing.Point(264, 0);
            this._panelFeatures.Name = "_panelFeatures";
            this._panelFeatures.Size = new System.Drawing.Size(752, 308);
            this._panelFeatures.TabIndex = 2;

            //
            // _panelFeatureTreeView
            //
            this._panelFeatureTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelFeatureTreeView.Location = new System.Drawing.Point(0, 0);
            this._panelFeatureTreeView.Name = "_panelFeatureTreeView";
            this._panelFeatureTreeView.Size = new System.Drawing.Size(752, 308);
            this._panelFeatureTreeView.TabIndex = 2;
            //
            // splitter2
            //
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Location = new System.Drawing.Point(261, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 308);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            //
            // _panelRoles
            //
            this._panelRoles.Controls.Add(this._panelRoleTreeView);
            this._panelRoles.Controls.Add(this.splitter1);
            this._panelRoles.Controls.Add(this._panelUsersToRoles);
            this._panelRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelRoles.Location = new System.Drawing.Point(0, 0);
            this._panelRoles.Name = "_panelRoles";
            this._panelRoles.Size = new System.Drawing.Size(261, 308);
            this._panelRoles.TabIndex = 4;
            //
            // _panelRoleTreeView
            //
            this._panelRoleTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelRoleTreeView.Location = new System.Drawing.Point(0, 0);
            this._panelRoleTreeView.Name = "_panelRoleTreeView";
            this._panelRoleTreeView.Size = new System.Drawing.Size(261, 154);
            this._panelRoleTreeView.TabIndex = 2;
            //
            // splitter1
            //
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 154);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(261, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            //
            // _panelUsersToRoles
            //
            this._panelUsersToRoles.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._panelUsersToRoles.Location = new System.Drawing.Point(0, 157);
            this._panelUsersToRoles.Name = "_panelUsersToRoles";
            this._panelUsersToRoles.Size = new System.Drawing.Size(261, 151);
            this._panelUsersToRoles.TabIndex = 0;
            //
            // TALDARENRoleManagementControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panelRoles);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this._panelFeatures);
            this.Name = "TALDARENRoleManagementControl";
            this.Size = new System.Drawing.Size(1016, 308);
            this._panelFeatures.ResumeLayout(false);
            this._panelRoles.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
