namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class AnticipatedDisbursementConfigView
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
            this.removeAttachmentEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.removeAttachmentEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.AnticipatedDisbursementPermission);
            // 
            // removeAttachmentEdit
            // 
            this.removeAttachmentEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanRemoveAttachment", true));
            this.removeAttachmentEdit.Location = new System.Drawing.Point(3, 3);
            this.removeAttachmentEdit.Name = "removeAttachmentEdit";
            this.removeAttachmentEdit.Properties.Caption = "Remove Attachment";
            this.removeAttachmentEdit.Size = new System.Drawing.Size(194, 19);
            this.removeAttachmentEdit.TabIndex = 0;
            // 
            // AnticipatedDisbursementConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.removeAttachmentEdit);
            this.MinimumSize = new System.Drawing.Size(415, 60);
            this.Name = "AnticipatedDisbursementConfigView";
            this.Size = new System.Drawing.Size(641, 60);
            ((System.ComponentModel.ISupportInitialize)(this.removeAttachmentEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit removeAttachmentEdit;
    }
}
