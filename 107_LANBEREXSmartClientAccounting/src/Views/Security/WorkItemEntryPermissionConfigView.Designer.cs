namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class WorkItemEntryPermissionConfigView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip setCustomTaxAmountSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem setCustomTaxAmountToolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem setCustomTaxAmountToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip changeTaxCodeSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem changeTaxCodeToolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem changeTaxCodeToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip loadFromBackupSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem loadFromBackupToolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem loadFromBackupToolTipItem = new DevExpress.Utils.ToolTipItem();
            this.setCustomBillingRateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.manageOthersEntriesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.allowWriteOffEntriesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.setCustomTaxAmountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.changeTaxCodeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.loadFromBackupCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.setCustomBillingRateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageOthersEntriesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowWriteOffEntriesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setCustomTaxAmountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeTaxCodeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loadFromBackupCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // setCustomBillingRateCheckEdit
            // 
            this.setCustomBillingRateCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "SetCustomBillingRate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.setCustomBillingRateCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.setCustomBillingRateCheckEdit.Name = "setCustomBillingRateCheckEdit";
            this.setCustomBillingRateCheckEdit.Properties.Caption = "Set Custom Billing Rate";
            this.setCustomBillingRateCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.setCustomBillingRateCheckEdit.TabIndex = 0;
            // 
            // manageOthersEntriesCheckEdit
            // 
            this.manageOthersEntriesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "ManageOthersEntries", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.manageOthersEntriesCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.manageOthersEntriesCheckEdit.Name = "manageOthersEntriesCheckEdit";
            this.manageOthersEntriesCheckEdit.Properties.Caption = "Manage Other's Entries";
            this.manageOthersEntriesCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.manageOthersEntriesCheckEdit.TabIndex = 1;
            // 
            // allowWriteOffEntriesCheckEdit
            // 
            this.allowWriteOffEntriesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "AllowWriteOffEntries", true));
            this.allowWriteOffEntriesCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.allowWriteOffEntriesCheckEdit.Name = "allowWriteOffEntriesCheckEdit";
            this.allowWriteOffEntriesCheckEdit.Properties.Caption = "Allow Writing-Off Entries";
            this.allowWriteOffEntriesCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.allowWriteOffEntriesCheckEdit.TabIndex = 1;
            // 
            // setCustomTaxAmountCheckEdit
            // 
            this.setCustomTaxAmountCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "SetCustomTaxAmount", true));
            this.setCustomTaxAmountCheckEdit.Location = new System.Drawing.Point(224, 28);
            this.setCustomTaxAmountCheckEdit.Name = "setCustomTaxAmountCheckEdit";
            this.setCustomTaxAmountCheckEdit.Properties.Caption = "Set Custom Tax Amount";
            this.setCustomTaxAmountCheckEdit.Size = new System.Drawing.Size(215, 19);
            setCustomTaxAmountToolTipTitleItem.Text = "Set Custom Tax Amount";
            setCustomTaxAmountToolTipItem.LeftIndent = 6;
            setCustomTaxAmountToolTipItem.Text = "Tax amount for a work item entry is usually calculated according to the tax code. This option will allow the user to override that. The custom tax amount will flow through to invoicing.";
            setCustomTaxAmountSuperToolTip.Items.Add(setCustomTaxAmountToolTipTitleItem);
            setCustomTaxAmountSuperToolTip.Items.Add(setCustomTaxAmountToolTipItem);
            this.setCustomTaxAmountCheckEdit.SuperTip = setCustomTaxAmountSuperToolTip;
            this.setCustomTaxAmountCheckEdit.TabIndex = 1;
            // 
            // changeTaxCodeCheckEdit
            // 
            this.changeTaxCodeCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "ChangeTaxCode", true));
            this.changeTaxCodeCheckEdit.Location = new System.Drawing.Point(224, 3);
            this.changeTaxCodeCheckEdit.Name = "changeTaxCodeCheckEdit";
            this.changeTaxCodeCheckEdit.Properties.Caption = "Change Tax Code";
            this.changeTaxCodeCheckEdit.Size = new System.Drawing.Size(215, 19);
            changeTaxCodeToolTipTitleItem.Text = "Change Tax Code";
            changeTaxCodeToolTipItem.LeftIndent = 6;
            changeTaxCodeToolTipItem.Text = "Modify the default assigned tax code for the work item entry, and let the system calculate the tax amount based on the tax code.";
            changeTaxCodeSuperToolTip.Items.Add(changeTaxCodeToolTipTitleItem);
            changeTaxCodeSuperToolTip.Items.Add(changeTaxCodeToolTipItem);
            this.changeTaxCodeCheckEdit.SuperTip = changeTaxCodeSuperToolTip;
            this.changeTaxCodeCheckEdit.TabIndex = 1;
            // 
            // loadFromBackupCheckEdit
            // 
            this.loadFromBackupCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "LoadFromBackup", true));
            this.loadFromBackupCheckEdit.Location = new System.Drawing.Point(224, 53);
            this.loadFromBackupCheckEdit.Name = "loadFromBackupCheckEdit";
            this.loadFromBackupCheckEdit.Properties.Caption = "Load Unsaved Entries from Backup";
            this.loadFromBackupCheckEdit.Size = new System.Drawing.Size(282, 19);
            loadFromBackupToolTipTitleItem.Text = "Load Entries from Backup";
            loadFromBackupToolTipItem.LeftIndent = 6;
            loadFromBackupToolTipItem.Text = "Restore unsaved time entries from the automatic backup. Note that it could cause a loss of any changes done to the entries since the backup was completed. Recommended for Administrator users. ";
            loadFromBackupSuperToolTip.Items.Add(loadFromBackupToolTipTitleItem);
            loadFromBackupSuperToolTip.Items.Add(loadFromBackupToolTipItem);
            this.loadFromBackupCheckEdit.SuperTip = loadFromBackupSuperToolTip;
            this.loadFromBackupCheckEdit.TabIndex = 2;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.WorkItemEntryPermission);
            // 
            // WorkItemEntryPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.loadFromBackupCheckEdit);
            this.Controls.Add(this.allowWriteOffEntriesCheckEdit);
            this.Controls.Add(this.changeTaxCodeCheckEdit);
            this.Controls.Add(this.setCustomTaxAmountCheckEdit);
            this.Controls.Add(this.manageOthersEntriesCheckEdit);
            this.Controls.Add(this.setCustomBillingRateCheckEdit);
            this.MinimumSize = new System.Drawing.Size(221, 79);
            this.Name = "WorkItemEntryPermissionConfigView";
            this.Size = new System.Drawing.Size(539, 151);
            ((System.ComponentModel.ISupportInitialize)(this.setCustomBillingRateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageOthersEntriesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowWriteOffEntriesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setCustomTaxAmountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeTaxCodeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loadFromBackupCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit setCustomBillingRateCheckEdit;
        private DevExpress.XtraEditors.CheckEdit manageOthersEntriesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit allowWriteOffEntriesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit setCustomTaxAmountCheckEdit;
        private DevExpress.XtraEditors.CheckEdit changeTaxCodeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit loadFromBackupCheckEdit;
    }
}
