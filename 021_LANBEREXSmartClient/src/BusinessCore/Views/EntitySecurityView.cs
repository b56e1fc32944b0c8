/*
 * A Windows Forms view that shows whether an entity is linked to a user login, with buttons to
 * create, modify, choose or unlink that user. Each button handler goes through an On... method to
 * the injected EntitySecurityViewPresenter. The presenter runs the action and calls UpdateView
 * back with the entity and its user. The presenter must be injected through the Presenter setter
 * before OnLoad, because OnLoad and each page activation call into it. UpdateView keeps the entity
 * and user in fields and sets the button states and the account label from the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

using Microsoft.Practices.ObjectBuilder;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	[SmartPart]
	public class EntitySecurityView : BaseView, IEntitySecurityView, ICommitableView, IRibbonTabPageView
	{
		#region Data Members
		/// <summary>
		/// These hold the last entity and user passed to UpdateView, and subclasses read them
		/// through Entity and SelectedUser.
		/// </summary>
		FormattedEntity _entity;
		User _user;
		EntitySecurityViewPresenter _presenter;
		#endregion

        #region Constructors
        public EntitySecurityView():base()
		{
			InitializeComponent();
		}
		#endregion

        #region Events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // _presenter is still null here unless the Presenter setter has already run, so
            // injection has to happen before the control loads.
            _presenter.OnViewReady();
        }
        #endregion

        #region Properties
        /// <summary>
        /// ObjectBuilder creates a fresh presenter for this view, and the setter links it back so
        /// the presenter's View calls reach UpdateView and Commit.
        /// </summary>
        [CreateNew]
        public EntitySecurityViewPresenter Presenter
		{
			set 
			{ 
				_presenter = value; 
				_presenter.View = this; 
			}
		}		

        public DevExpress.XtraBars.BarCheckItem TabBarItem
        {
            get { return tabBarCheckItem; }
        }

        public DevExpress.XtraBars.Ribbon.RibbonPageGroup[] PageGroups
        {
            // No ribbon groups are supplied for this page.
            get { return null; }
        }
		#endregion

        #region Operations
        public void OnPageActivate()
        {
            // This reloads on every activation so the display follows the entity most recently
            // selected through the presenter's event subscription.
            _presenter.LoadData();
        }

        public void OnPageDeactivate() { }
      
        public void OnPageLoad() { }

		public bool Commit()
		{
			// There is nothing to validate, so commits always go ahead, and the presenter then
			// writes its held user onto the committing entity.
			return true;
		}

		public void Cancel()
		{
		}

		void IEntitySecurityView.UpdateView(FormattedEntity entity, User user)
		{
			_entity = entity;
			_user = user;
			
            // A user with UserID 0 counts as not linked. For example, a null user or ID 0 enables
            // New, disables Modify and shows "[Not Linked]"; a user with ID 5 does the reverse and
            // shows its UserName.
            newUserButton.Enabled = (user == null || user.UserID == 0);
            modifyUserButton.Enabled = (user != null && user.UserID != 0);
            // Testing modifyUserButton.Enabled ensures user is non-null before UserName is read.
            userAccountNameLabel.Text = (modifyUserButton.Enabled)? user.UserName : "[Not Linked]";
		}

		protected FormattedEntity Entity
		{
			get { return _entity; }
		}

		protected User SelectedUser
		{
			get { return _user; }
		}
		#endregion

		#region Event Handlers
		private void newUserButton_Click(object sender, EventArgs e)
		{
			OnNewUser();
		}

		private void selectUserButton_Click(object sender, EventArgs e)
		{
			OnSelectUser();
		}

		private void modifyUserButton_Click(object sender, EventArgs e)
        {
            OnEditUser();
		}

        private void unlinkUserButton_Click(object sender, EventArgs e)
        {
            OnUnlinkUser();
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Subclasses can override this to replace the action; OnEditUser is private and cannot be
        /// replaced.
        /// </summary>
        protected virtual void OnNewUser()
		{
			_presenter.NewUser();
		}

		private void OnEditUser()
		{
			_presenter.EditUser();
		}

		protected virtual void OnSelectUser()
		{
			_presenter.SelectUser();
		}

        protected virtual void OnUnlinkUser()
        {
            _presenter.UnlinkUser();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds the hidden ribbon that only carries the tab item, and the panel. Unlink, Choose
        /// Existing and the unlink hint start hidden, and Modify starts disabled until UpdateView
        /// runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.panelControl = new DevExpress.XtraEditors.PanelControl();
            this.userAccountNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.modifyUserButton = new DevExpress.XtraEditors.SimpleButton();
            this.unlinkUserButton = new DevExpress.XtraEditors.SimpleButton();
            this.newUserButton = new DevExpress.XtraEditors.SimpleButton();
            this.selectUserButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.tabBarCheckItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 1;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(559, 0);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Security Settings";
            this.tabBarCheckItem.Glyph = global::LANBEREX.Infrastructure.Resources.IconResources.Security_32;
            this.tabBarCheckItem.Id = 0;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)));
            // 
            // panelControl
            // 
            this.panelControl.AutoSize = true;
            this.panelControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl.Controls.Add(this.userAccountNameLabel);
            this.panelControl.Controls.Add(this.labelControl3);
            this.panelControl.Controls.Add(this.labelControl2);
            this.panelControl.Controls.Add(this.labelControl4);
            this.panelControl.Controls.Add(this.labelControl1);
            this.panelControl.Controls.Add(this.modifyUserButton);
            this.panelControl.Controls.Add(this.unlinkUserButton);
            this.panelControl.Controls.Add(this.newUserButton);
            this.panelControl.Controls.Add(this.selectUserButton);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(559, 427);
            this.panelControl.TabIndex = 0;
            // 
            // userAccountNameLabel
            // 
            this.userAccountNameLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.userAccountNameLabel.Location = new System.Drawing.Point(21, 100);
            this.userAccountNameLabel.Name = "userAccountNameLabel";
            this.userAccountNameLabel.Size = new System.Drawing.Size(151, 13);
            this.userAccountNameLabel.TabIndex = 4;
            this.userAccountNameLabel.Text = "[No User Login Associated]";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(21, 81);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(230, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "Entity is currently associated with user account:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(21, 213);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(379, 13);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "You may unlink an entity from its user account to prevent them from logging in.";
            this.labelControl2.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(21, 144);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(266, 13);
            this.labelControl4.TabIndex = 5;
            this.labelControl4.Text = "To set login details, roles, and groups, click Modify User";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(21, 18);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(348, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "To allow an entity to login, they must be associated with a user account.";
            // 
            // modifyUserButton
            // 
            this.modifyUserButton.Enabled = false;
            this.modifyUserButton.Location = new System.Drawing.Point(21, 163);
            this.modifyUserButton.Name = "modifyUserButton";
            this.modifyUserButton.Size = new System.Drawing.Size(130, 23);
            this.modifyUserButton.TabIndex = 6;
            this.modifyUserButton.Text = "Modify User...";
            this.modifyUserButton.Click += new System.EventHandler(this.modifyUserButton_Click);
            // 
            // unlinkUserButton
            // 
            this.unlinkUserButton.Location = new System.Drawing.Point(21, 232);
            this.unlinkUserButton.Name = "unlinkUserButton";
            this.unlinkUserButton.Size = new System.Drawing.Size(130, 23);
            this.unlinkUserButton.TabIndex = 8;
            this.unlinkUserButton.Text = "Unlink User";
            this.unlinkUserButton.Visible = false;
            this.unlinkUserButton.Click += new System.EventHandler(this.unlinkUserButton_Click);
            // 
            // newUserButton
            // 
            this.newUserButton.Location = new System.Drawing.Point(21, 37);
            this.newUserButton.Name = "newUserButton";
            this.newUserButton.Size = new System.Drawing.Size(130, 23);
            this.newUserButton.TabIndex = 1;
            this.newUserButton.Text = "New User...";
            this.newUserButton.Click += new System.EventHandler(this.newUserButton_Click);
            // 
            // selectUserButton
            // 
            this.selectUserButton.Location = new System.Drawing.Point(157, 37);
            this.selectUserButton.Name = "selectUserButton";
            this.selectUserButton.Size = new System.Drawing.Size(130, 23);
            this.selectUserButton.TabIndex = 2;
            this.selectUserButton.Text = "Choose Existing...";
            this.selectUserButton.Visible = false;
            this.selectUserButton.Click += new System.EventHandler(this.selectUserButton_Click);
            // 
            // EntitySecurityView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.panelControl);
            this.Controls.Add(this.ribbonControl1);
            this.MinimumSize = new System.Drawing.Size(559, 427);
            this.Name = "EntitySecurityView";
            this.Size = new System.Drawing.Size(559, 427);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.panelControl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraEditors.PanelControl panelControl;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton selectUserButton;
        private DevExpress.XtraEditors.SimpleButton unlinkUserButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl userAccountNameLabel;
        private DevExpress.XtraEditors.SimpleButton newUserButton;
        private DevExpress.XtraEditors.SimpleButton modifyUserButton;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        #endregion
    }
}
