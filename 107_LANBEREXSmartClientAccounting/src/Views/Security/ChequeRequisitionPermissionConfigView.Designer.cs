namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class ChequeRequisitionPermissionConfigView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.approveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.requestCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.approveSelfRequestedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.issueChequesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.issueSelfRequestedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.modifyAllCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.releaseAllCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.approveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveSelfRequestedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.issueChequesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.issueSelfRequestedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyAllCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.releaseAllCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // approveCheckEdit
            // 
            this.approveCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanApprove", true));
            this.approveCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.approveCheckEdit.Name = "approveCheckEdit";
            this.approveCheckEdit.Properties.Caption = "Approve Payments";
            this.approveCheckEdit.Size = new System.Drawing.Size(142, 19);
            this.approveCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.ChequeRequisitionPermission);
            // 
            // requestCheckEdit
            // 
            this.requestCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanRequest", true));
            this.requestCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.requestCheckEdit.Name = "requestCheckEdit";
            this.requestCheckEdit.Properties.Caption = "Request Payments";
            this.requestCheckEdit.Size = new System.Drawing.Size(153, 19);
            this.requestCheckEdit.TabIndex = 1;
            // 
            // approveSelfRequestedCheckEdit
            // 
            this.approveSelfRequestedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanApproveSelfRequests", true));
            this.approveSelfRequestedCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.approveSelfRequestedCheckEdit.Name = "approveSelfRequestedCheckEdit";
            this.approveSelfRequestedCheckEdit.Properties.Caption = "Approve Self-Requested Payments";
            this.approveSelfRequestedCheckEdit.Size = new System.Drawing.Size(205, 19);
            this.approveSelfRequestedCheckEdit.TabIndex = 0;
            // 
            // issueChequesCheckEdit
            // 
            this.issueChequesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanIssue", true));
            this.issueChequesCheckEdit.Location = new System.Drawing.Point(213, 28);
            this.issueChequesCheckEdit.Name = "issueChequesCheckEdit";
            this.issueChequesCheckEdit.Properties.Caption = "Issue Payments";
            this.issueChequesCheckEdit.Size = new System.Drawing.Size(142, 19);
            this.issueChequesCheckEdit.TabIndex = 0;
            // 
            // issueSelfRequestedCheckEdit
            // 
            this.issueSelfRequestedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanIssueSelfRequests", true));
            this.issueSelfRequestedCheckEdit.Location = new System.Drawing.Point(213, 53);
            this.issueSelfRequestedCheckEdit.Name = "issueSelfRequestedCheckEdit";
            this.issueSelfRequestedCheckEdit.Properties.Caption = "Issue Self-Requested Payments";
            this.issueSelfRequestedCheckEdit.Size = new System.Drawing.Size(185, 19);
            this.issueSelfRequestedCheckEdit.TabIndex = 0;
            // 
            // modifyAllCheckEdit
            // 
            this.modifyAllCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanModifyAll", true));
            this.modifyAllCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.modifyAllCheckEdit.Name = "modifyAllCheckEdit";
            this.modifyAllCheckEdit.Properties.Caption = "Modify All Payments";
            this.modifyAllCheckEdit.Size = new System.Drawing.Size(142, 19);
            this.modifyAllCheckEdit.TabIndex = 2;
            // 
            // releaseAllCheckEdit
            // 
            this.releaseAllCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanReleaseAll", true));
            this.releaseAllCheckEdit.Location = new System.Drawing.Point(213, 3);
            this.releaseAllCheckEdit.Name = "releaseAllCheckEdit";
            this.releaseAllCheckEdit.Properties.Caption = "Release All Requisitions";
            this.releaseAllCheckEdit.Size = new System.Drawing.Size(185, 19);
            this.releaseAllCheckEdit.TabIndex = 0;
            // 
            // ChequeRequisitionPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.modifyAllCheckEdit);
            this.Controls.Add(this.requestCheckEdit);
            this.Controls.Add(this.releaseAllCheckEdit);
            this.Controls.Add(this.issueSelfRequestedCheckEdit);
            this.Controls.Add(this.approveSelfRequestedCheckEdit);
            this.Controls.Add(this.issueChequesCheckEdit);
            this.Controls.Add(this.approveCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 131);
            this.Name = "ChequeRequisitionPermissionConfigView";
            this.Size = new System.Drawing.Size(415, 162);
            ((System.ComponentModel.ISupportInitialize)(this.approveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveSelfRequestedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.issueChequesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.issueSelfRequestedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyAllCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.releaseAllCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit approveCheckEdit;
        private DevExpress.XtraEditors.CheckEdit requestCheckEdit;
        private DevExpress.XtraEditors.CheckEdit approveSelfRequestedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit issueChequesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit issueSelfRequestedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit modifyAllCheckEdit;
        private DevExpress.XtraEditors.CheckEdit releaseAllCheckEdit;
    }
}
