namespace IxmeVex.Jalravel.Client.Views.Security {
    partial class JalravelPermissionConfigView {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit createCheckEdit;
        private DevExpress.XtraEditors.CheckEdit readCheckEdit;
        private DevExpress.XtraEditors.CheckEdit updateCheckEdit;
        private DevExpress.XtraEditors.CheckEdit deleteCheckEdit;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.createCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.readCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.updateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.deleteCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(IxmeVex.Jalravel.Interface.Security.JalravelPermission);
            // 
            // createCheckEdit
            // 
            this.createCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "Create", true));
            this.createCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.createCheckEdit.Name = "createCheckEdit";
            this.createCheckEdit.Properties.Caption = "Create";
            this.createCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.createCheckEdit.TabIndex = 0;
            // 
            // readCheckEdit
            // 
            this.readCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "Read", true));
            this.readCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.readCheckEdit.Name = "readCheckEdit";
            this.readCheckEdit.Properties.Caption = "Read";
            this.readCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.readCheckEdit.TabIndex = 1;
            // 
            // updateCheckEdit
            // 
            this.updateCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "Update", true));
            this.updateCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.updateCheckEdit.Name = "updateCheckEdit";
            this.updateCheckEdit.Properties.Caption = "Update";
            this.updateCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.updateCheckEdit.TabIndex = 1;
            // 
            // deleteCheckEdit
            // 
            this.deleteCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "Delete", true));
            this.deleteCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.deleteCheckEdit.Name = "deleteCheckEdit";
            this.deleteCheckEdit.Properties.Caption = "Delete";
            this.deleteCheckEdit.Size = new System.Drawing.Size(215, 19);
            this.deleteCheckEdit.TabIndex = 1;
            // 
            // JalravelPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deleteCheckEdit);
            this.Controls.Add(this.updateCheckEdit);
            this.Controls.Add(this.readCheckEdit);
            this.Controls.Add(this.createCheckEdit);
            this.MinimumSize = new System.Drawing.Size(221, 102);
            this.Name = "JalravelPermissionConfigView";
            this.Size = new System.Drawing.Size(221, 102);
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
