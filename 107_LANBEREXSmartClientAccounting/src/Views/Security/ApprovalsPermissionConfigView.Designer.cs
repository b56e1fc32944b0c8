namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class ApprovalsPermissionConfigView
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
            this.canSetupApprovalEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.approveAllCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.canSetupApprovalEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveAllCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // canSetupApprovalEdit
            // 
            this.canSetupApprovalEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CansetupApproval", true));
            this.canSetupApprovalEdit.Location = new System.Drawing.Point(4, 4);
            this.canSetupApprovalEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.canSetupApprovalEdit.Name = "canSetupApprovalEdit";
            this.canSetupApprovalEdit.Properties.Caption = "Setup Approval";
            this.canSetupApprovalEdit.Size = new System.Drawing.Size(242, 24);
            this.canSetupApprovalEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.ApprovalsPermission);
            // 
            // approveAllCheckEdit
            // 
            this.approveAllCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanApproveAllApprovables", true));
            this.approveAllCheckEdit.Location = new System.Drawing.Point(4, 36);
            this.approveAllCheckEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.approveAllCheckEdit.Name = "approveAllCheckEdit";
            this.approveAllCheckEdit.Properties.Caption = "Can Approve or Reject Any Approvable";
            this.approveAllCheckEdit.Size = new System.Drawing.Size(266, 24);
            this.approveAllCheckEdit.TabIndex = 0;
            // 
            // ApprovalsPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.approveAllCheckEdit);
            this.Controls.Add(this.canSetupApprovalEdit);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(519, 75);
            this.Name = "ApprovalsPermissionConfigView";
            this.Size = new System.Drawing.Size(801, 155);
            ((System.ComponentModel.ISupportInitialize)(this.canSetupApprovalEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveAllCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit canSetupApprovalEdit;
        private DevExpress.XtraEditors.CheckEdit approveAllCheckEdit;
    }
}
