namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class AccountingConfigPermissionConfigView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.manageTaskTypesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.manageAllCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.manageBillingRateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.manageTaskTypesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageAllCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageBillingRateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // manageTaskTypesCheckEdit
            // 
            this.manageTaskTypesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "ManageTaskTypes", true));
            this.manageTaskTypesCheckEdit.Location = new System.Drawing.Point(3, 46);
            this.manageTaskTypesCheckEdit.Name = "manageTaskTypesCheckEdit";
            this.manageTaskTypesCheckEdit.Properties.Caption = "Manage Task Types";
            this.manageTaskTypesCheckEdit.Size = new System.Drawing.Size(218, 19);
            this.manageTaskTypesCheckEdit.TabIndex = 1;
            // 
            // manageAllCheckEdit
            // 
            this.manageAllCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "Unrestricted", true));
            this.manageAllCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.manageAllCheckEdit.Name = "manageAllCheckEdit";
            this.manageAllCheckEdit.Properties.Caption = "Manage All Accounting Configs";
            this.manageAllCheckEdit.Size = new System.Drawing.Size(218, 19);
            this.manageAllCheckEdit.TabIndex = 2;
            this.manageAllCheckEdit.CheckedChanged += new System.EventHandler(this.manageAll_CheckedChanged);
            // 
            // manageBillingRateCheckEdit
            // 
            this.manageBillingRateCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "ManageBillingRates", true));
            this.manageBillingRateCheckEdit.Location = new System.Drawing.Point(3, 71);
            this.manageBillingRateCheckEdit.Name = "manageBillingRateCheckEdit";
            this.manageBillingRateCheckEdit.Properties.Caption = "Manage Billing Rates";
            this.manageBillingRateCheckEdit.Size = new System.Drawing.Size(218, 19);
            this.manageBillingRateCheckEdit.TabIndex = 2;
            this.manageBillingRateCheckEdit.CheckedChanged += new System.EventHandler(this.manageBillingRatesCheckEdit_CheckedChanged);
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.AccountingConfigPermission);
            // 
            // AccountingConfigPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.manageBillingRateCheckEdit);
            this.Controls.Add(this.manageAllCheckEdit);
            this.Controls.Add(this.manageTaskTypesCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 111);
            this.Name = "AccountingConfigPermissionConfigView";
            this.Size = new System.Drawing.Size(415, 111);
            ((System.ComponentModel.ISupportInitialize)(this.manageTaskTypesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageAllCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageBillingRateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit manageTaskTypesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit manageAllCheckEdit;
        private DevExpress.XtraEditors.CheckEdit manageBillingRateCheckEdit;
    }
}
