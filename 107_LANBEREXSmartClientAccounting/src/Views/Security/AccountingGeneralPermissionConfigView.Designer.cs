namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class AccountingGeneralPermissionConfigView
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
            this.canManageFinancialPropertiesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.viewFinancialsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.viewTrustLedger = new DevExpress.XtraEditors.CheckEdit();
            this.viewOfficeLedger = new DevExpress.XtraEditors.CheckEdit();
            this.printPreBillCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.printMatterDetailsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.printCombinedLedgersCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canUpdateMatterTransactionPropertiesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.canManageFinancialPropertiesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewFinancialsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewTrustLedger.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewOfficeLedger.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPreBillCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printMatterDetailsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printCombinedLedgersCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canUpdateMatterTransactionPropertiesCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // canManageFinancialPropertiesCheckEdit
            // 
            this.canManageFinancialPropertiesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanManageFinancialProperties", true));
            this.canManageFinancialPropertiesCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.canManageFinancialPropertiesCheckEdit.Name = "canManageFinancialPropertiesCheckEdit";
            this.canManageFinancialPropertiesCheckEdit.Properties.Caption = "Manage Matter Financials Properties";
            this.canManageFinancialPropertiesCheckEdit.Size = new System.Drawing.Size(207, 19);
            this.canManageFinancialPropertiesCheckEdit.TabIndex = 3;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.AccountingGeneralPermission);
            // 
            // viewFinancialsCheckEdit
            // 
            this.viewFinancialsCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanViewFinancials", true));
            this.viewFinancialsCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.viewFinancialsCheckEdit.Name = "viewFinancialsCheckEdit";
            this.viewFinancialsCheckEdit.Properties.Caption = "View Financial Summary";
            this.viewFinancialsCheckEdit.Size = new System.Drawing.Size(207, 19);
            this.viewFinancialsCheckEdit.TabIndex = 3;
            // 
            // viewTrustLedger
            // 
            this.viewTrustLedger.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanViewTrustLedger", true));
            this.viewTrustLedger.Location = new System.Drawing.Point(3, 53);
            this.viewTrustLedger.Name = "viewTrustLedger";
            this.viewTrustLedger.Properties.Caption = "View Trust Ledger";
            this.viewTrustLedger.Size = new System.Drawing.Size(207, 19);
            this.viewTrustLedger.TabIndex = 3;
            // 
            // viewOfficeLedger
            // 
            this.viewOfficeLedger.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanViewOfficeLedger", true));
            this.viewOfficeLedger.Location = new System.Drawing.Point(3, 28);
            this.viewOfficeLedger.Name = "viewOfficeLedger";
            this.viewOfficeLedger.Properties.Caption = "View Office Ledger";
            this.viewOfficeLedger.Size = new System.Drawing.Size(207, 19);
            this.viewOfficeLedger.TabIndex = 3;
            // 
            // printPreBillCheckEdit
            // 
            this.printPreBillCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanPrintPreBillReport", true));
            this.printPreBillCheckEdit.Location = new System.Drawing.Point(286, 3);
            this.printPreBillCheckEdit.Name = "printPreBillCheckEdit";
            this.printPreBillCheckEdit.Properties.Caption = "Print Pre-Bill Report";
            this.printPreBillCheckEdit.Size = new System.Drawing.Size(121, 19);
            this.printPreBillCheckEdit.TabIndex = 4;
            // 
            // printMatterDetailsCheckEdit
            // 
            this.printMatterDetailsCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanPrintDetailsReport", true));
            this.printMatterDetailsCheckEdit.Location = new System.Drawing.Point(286, 28);
            this.printMatterDetailsCheckEdit.Name = "printMatterDetailsCheckEdit";
            this.printMatterDetailsCheckEdit.Properties.Caption = "Print Matter Details Report";
            this.printMatterDetailsCheckEdit.Size = new System.Drawing.Size(155, 19);
            this.printMatterDetailsCheckEdit.TabIndex = 4;
            // 
            // printCombinedLedgersCheckEdit
            // 
            this.printCombinedLedgersCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanPrintCombinedLedgerReport", true));
            this.printCombinedLedgersCheckEdit.Location = new System.Drawing.Point(286, 53);
            this.printCombinedLedgersCheckEdit.Name = "printCombinedLedgersCheckEdit";
            this.printCombinedLedgersCheckEdit.Properties.Caption = "Print Combined Ledger Report";
            this.printCombinedLedgersCheckEdit.Size = new System.Drawing.Size(171, 19);
            this.printCombinedLedgersCheckEdit.TabIndex = 4;
            // 
            // canUpdateMatterTransactionPropertiesCheckEdit
            // 
            this.canUpdateMatterTransactionPropertiesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanManageFinancialProperties", true));
            this.canUpdateMatterTransactionPropertiesCheckEdit.Location = new System.Drawing.Point(286, 78);
            this.canUpdateMatterTransactionPropertiesCheckEdit.Name = "canUpdateMatterTransactionPropertiesCheckEdit";
            this.canUpdateMatterTransactionPropertiesCheckEdit.Properties.Caption = "Update Matter Transaction Properties";
            this.canUpdateMatterTransactionPropertiesCheckEdit.Size = new System.Drawing.Size(200, 19);
            this.canUpdateMatterTransactionPropertiesCheckEdit.TabIndex = 5;
            // 
            // AccountingGeneralPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.canUpdateMatterTransactionPropertiesCheckEdit);
            this.Controls.Add(this.printCombinedLedgersCheckEdit);
            this.Controls.Add(this.printMatterDetailsCheckEdit);
            this.Controls.Add(this.printPreBillCheckEdit);
            this.Controls.Add(this.viewFinancialsCheckEdit);
            this.Controls.Add(this.viewTrustLedger);
            this.Controls.Add(this.viewOfficeLedger);
            this.Controls.Add(this.canManageFinancialPropertiesCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 111);
            this.Name = "AccountingGeneralPermissionConfigView";
            this.Size = new System.Drawing.Size(497, 111);
            ((System.ComponentModel.ISupportInitialize)(this.canManageFinancialPropertiesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewFinancialsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewTrustLedger.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewOfficeLedger.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPreBillCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printMatterDetailsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printCombinedLedgersCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canUpdateMatterTransactionPropertiesCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit canManageFinancialPropertiesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit viewFinancialsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit viewTrustLedger;
        private DevExpress.XtraEditors.CheckEdit viewOfficeLedger;
        private DevExpress.XtraEditors.CheckEdit printPreBillCheckEdit;
        private DevExpress.XtraEditors.CheckEdit printMatterDetailsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit printCombinedLedgersCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canUpdateMatterTransactionPropertiesCheckEdit;
    }
}
