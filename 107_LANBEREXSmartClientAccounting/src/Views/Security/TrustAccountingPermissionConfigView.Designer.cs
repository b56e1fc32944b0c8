namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class TrustAccountingPermissionConfigView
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
            this.adjustProtectedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.retainFundsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.recordOverdrawCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.drawProtectedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustProtectedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.retainFundsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordOverdrawCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawProtectedCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // adjustProtectedCheckEdit
            // 
            this.adjustProtectedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "AdjustProtected", true));
            this.adjustProtectedCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.adjustProtectedCheckEdit.Name = "adjustProtectedCheckEdit";
            this.adjustProtectedCheckEdit.Properties.Caption = "Adjust Protected Trust Funds";
            this.adjustProtectedCheckEdit.Size = new System.Drawing.Size(218, 19);
            this.adjustProtectedCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.TrustAccountingPermission);
            // 
            // retainFundsCheckEdit
            // 
            this.retainFundsCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "RetainFunds", true));
            this.retainFundsCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.retainFundsCheckEdit.Name = "retainFundsCheckEdit";
            this.retainFundsCheckEdit.Properties.Caption = "Retain Trust Funds for Invoices";
            this.retainFundsCheckEdit.Size = new System.Drawing.Size(218, 19);
            this.retainFundsCheckEdit.TabIndex = 1;
            // 
            // recordOverdrawCheckEdit
            // 
            this.recordOverdrawCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "RecordMatterOverdraw", true));
            this.recordOverdrawCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.recordOverdrawCheckEdit.Name = "recordOverdrawCheckEdit";
            this.recordOverdrawCheckEdit.Properties.Caption = "Record Matter Overdraw";
            this.recordOverdrawCheckEdit.Size = new System.Drawing.Size(205, 19);
            this.recordOverdrawCheckEdit.TabIndex = 0;
            // 
            // drawProtectedCheckEdit
            // 
            this.drawProtectedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "DrawProtected", true));
            this.drawProtectedCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.drawProtectedCheckEdit.Name = "drawProtectedCheckEdit";
            this.drawProtectedCheckEdit.Properties.Caption = "Draw Protected Trust Funds";
            this.drawProtectedCheckEdit.Size = new System.Drawing.Size(218, 19);
            this.drawProtectedCheckEdit.TabIndex = 2;
            // 
            // TrustAccountingPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.drawProtectedCheckEdit);
            this.Controls.Add(this.retainFundsCheckEdit);
            this.Controls.Add(this.recordOverdrawCheckEdit);
            this.Controls.Add(this.adjustProtectedCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 111);
            this.Name = "TrustAccountingPermissionConfigView";
            this.Size = new System.Drawing.Size(415, 111);
            ((System.ComponentModel.ISupportInitialize)(this.adjustProtectedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.retainFundsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordOverdrawCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawProtectedCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit adjustProtectedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit retainFundsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit recordOverdrawCheckEdit;
        private DevExpress.XtraEditors.CheckEdit drawProtectedCheckEdit;
    }
}
