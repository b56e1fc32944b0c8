/*
 * Edits a security template permission through two check boxes, one for viewing and one for
 * modifying. LoadData casts the permission and binds it, so the boxes show its flags. Commit
 * writes both boxes' Checked states back onto that same object, so LoadData must be called first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;
using DevExpress.XtraEditors.Repository;


namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [SmartPart]
    public class SecurityTemplatePermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private SecurityTemplatePermission _permission;
        private IContainer components;
        private BindingSource permissionBindingSource;
        private CheckEdit modifyAllCheckEdit;
        private CheckEdit viewCheckEdit;

        #region Ctor
        public SecurityTemplatePermissionConfigView()
        {
            InitializeComponent();
        }
        #endregion

        #region IPermissionConfigView Members

        public void LoadData(BDPrincipalPermission permission)
        {
            _permission = (SecurityTemplatePermission)permission;
            // Replaces the design-time type with the real instance, so the bindings set up in
            // InitializeComponent now read CanView and CanModifyAll from it.
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            _permission.CanView = viewCheckEdit.Checked;
            _permission.CanModifyAll = modifyAllCheckEdit.Checked;
        }

        #endregion

        /// <summary>
        /// Disposing components also disposes the binding source, because it was created with that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            SuperToolTip modifyAllSuperToolTip = new SuperToolTip();
            ToolTipTitleItem modifyAllTitleItem = new ToolTipTitleItem();
            ToolTipItem modifyAllItem = new ToolTipItem();
            SuperToolTip viewSuperToolTip = new SuperToolTip();
            ToolTipTitleItem viewTitleItem = new ToolTipTitleItem();
            ToolTipItem viewItem = new ToolTipItem();
            this.modifyAllCheckEdit = new CheckEdit();
            this.permissionBindingSource = new BindingSource(this.components);
            this.viewCheckEdit = new CheckEdit();
            ((ISupportInitialize)(this.modifyAllCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((ISupportInitialize)(this.viewCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // modifyAllCheckEdit
            // 
            this.modifyAllCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "CanModifyAll", true));
            this.modifyAllCheckEdit.Location = new Point(3, 28);
            this.modifyAllCheckEdit.Name = "modifyAllCheckEdit";
            this.modifyAllCheckEdit.Properties.Caption = "Can Modify Security Templates";
            this.modifyAllCheckEdit.Size = new Size(210, 20);
            modifyAllTitleItem.Text = "Can Modify Security Templates";
            modifyAllItem.LeftIndent = 6;
            modifyAllItem.Text = "Users with this permission can add, change and delete security templates.";
            modifyAllSuperToolTip.Items.Add(modifyAllTitleItem);
            modifyAllSuperToolTip.Items.Add(modifyAllItem);
            this.modifyAllCheckEdit.SuperTip = modifyAllSuperToolTip;
            this.modifyAllCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(SecurityTemplatePermission);
            // 
            // viewCheckEdit
            // 
            this.viewCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "CanView", true));
            this.viewCheckEdit.Location = new Point(3, 3);
            this.viewCheckEdit.Name = "viewCheckEdit";
            this.viewCheckEdit.Properties.Caption = "Can View Security Templates";
            this.viewCheckEdit.Size = new Size(210, 20);
            viewTitleItem.Text = "Can View Security Templates";
            viewItem.LeftIndent = 6;
            viewItem.Text = "Users with this permission can view security templates";
            viewSuperToolTip.Items.Add(viewTitleItem);
            viewSuperToolTip.Items.Add(viewItem);
            this.viewCheckEdit.SuperTip = viewSuperToolTip;
            this.viewCheckEdit.TabIndex = 2;
            // 
            // SecurityTemplatePermissionConfigView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.viewCheckEdit);
            this.Controls.Add(this.modifyAllCheckEdit);
            this.MinimumSize = new Size(415, 88);
            this.Name = "SecurityTemplatePermissionConfigView";
            this.Size = new Size(415, 88);
            ((ISupportInitialize)(this.modifyAllCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((ISupportInitialize)(this.viewCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
