/*
 * Edits one supplier permission flag, whether bank details may be edited, through a single check
 * box. LoadData casts the permission and binds it, so the box shows the current value. Commit
 * copies the box's Checked state back, which needs LoadData to have run first.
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


namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [SmartPart]
    public class SuppliersPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private SuppliersPermission _permission;
        private IContainer components;
        private BindingSource permissionBindingSource;
        private CheckEdit canBankDetailsEdit;

        #region Ctor
        public SuppliersPermissionConfigView()
        {
            InitializeComponent();
        }
        #endregion

        #region IPermissionConfigView Members

        public void LoadData(BDPrincipalPermission permission)
        {
            // Passing any other permission subtype makes this cast throw InvalidCastException.
            _permission = (SuppliersPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            _permission.CanEditBankDetails = canBankDetailsEdit.Checked;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source gets the type first rather than an instance, so the
        /// CanEditBankDetails binding can resolve before LoadData supplies the object.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.canBankDetailsEdit = new CheckEdit();
            this.permissionBindingSource = new BindingSource(this.components);
            ((ISupportInitialize)(this.canBankDetailsEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(SuppliersPermission);
            // 
            // canBankDetailsEdit
            // 
            this.canBankDetailsEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "CanEditBankDetails", true));
            this.canBankDetailsEdit.Location = new Point(3, 3);
            this.canBankDetailsEdit.Name = "canBankDetailsEdit";
            this.canBankDetailsEdit.Properties.Caption = "Edit Supplier Bank Detials";
            this.canBankDetailsEdit.Size = new Size(194, 19);
            this.canBankDetailsEdit.TabIndex = 0;
            // 
            // SuppliersPermissionConfigView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.canBankDetailsEdit);
            this.MinimumSize = new Size(415, 60);
            this.Name = "SuppliersPermissionConfigView";
            this.Size = new Size(641, 60);
            ((ISupportInitialize)(this.canBankDetailsEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.permissionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
