namespace LANBEREX.SmartClient.BusinessCore.Views.Security
{
    partial class SafeCustodyPermissionConfigView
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
            this.canCheckOutCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.canEditCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canDeleteCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canChangeCheckOutByEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canChangeCheckOutOnEdit = new DevExpress.XtraEditors.CheckEdit();
            this.manageConfigCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.canCheckOutCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canEditCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canDeleteCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canChangeCheckOutByEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canChangeCheckOutOnEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageConfigCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // canCheckOutCheckEdit
            // 
            this.canCheckOutCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanCheckOut", true));
            this.canCheckOutCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.canCheckOutCheckEdit.Name = "canCheckOutCheckEdit";
            this.canCheckOutCheckEdit.Properties.Caption = "Check In, Check Out and Dispatch Documents";
            this.canCheckOutCheckEdit.Size = new System.Drawing.Size(252, 19);
            this.canCheckOutCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Security.SafeCustodyPermission);
            // 
            // canEditCheckEdit
            // 
            this.canEditCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanEdit", true));
            this.canEditCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.canEditCheckEdit.Name = "canEditCheckEdit";
            this.canEditCheckEdit.Properties.Caption = "Edit Packets and Documents";
            this.canEditCheckEdit.Size = new System.Drawing.Size(178, 19);
            this.canEditCheckEdit.TabIndex = 1;
            // 
            // canDeleteCheckEdit
            // 
            this.canDeleteCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanDelete", true));
            this.canDeleteCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.canDeleteCheckEdit.Name = "canDeleteCheckEdit";
            this.canDeleteCheckEdit.Properties.Caption = "Delete Packets and Documents";
            this.canDeleteCheckEdit.Size = new System.Drawing.Size(178, 19);
            this.canDeleteCheckEdit.TabIndex = 0;
            // 
            // canChangeCheckOutByEdit
            // 
            this.canChangeCheckOutByEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanChangeCheckOutBy", true));
            this.canChangeCheckOutByEdit.Location = new System.Drawing.Point(3, 103);
            this.canChangeCheckOutByEdit.Name = "canChangeCheckOutByEdit";
            this.canChangeCheckOutByEdit.Properties.Caption = "Change Selected Employee at Document Check Out and Check In";
            this.canChangeCheckOutByEdit.Size = new System.Drawing.Size(354, 19);
            this.canChangeCheckOutByEdit.TabIndex = 0;
            // 
            // canChangeCheckOutOnEdit
            // 
            this.canChangeCheckOutOnEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanChangeCheckOutOn", true));
            this.canChangeCheckOutOnEdit.Location = new System.Drawing.Point(3, 128);
            this.canChangeCheckOutOnEdit.Name = "canChangeCheckOutOnEdit";
            this.canChangeCheckOutOnEdit.Properties.Caption = "Change Selected Date at Document Check Out and Check In";
            this.canChangeCheckOutOnEdit.Size = new System.Drawing.Size(332, 19);
            this.canChangeCheckOutOnEdit.TabIndex = 0;
            // 
            // manageConfigCheckEdit
            // 
            this.manageConfigCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanManageConfig", true));
            this.manageConfigCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.manageConfigCheckEdit.Name = "manageConfigCheckEdit";
            this.manageConfigCheckEdit.Properties.Caption = "Edit Safe Custody Config Screen";
            this.manageConfigCheckEdit.Size = new System.Drawing.Size(189, 19);
            this.manageConfigCheckEdit.TabIndex = 1;
            // 
            // SafeCustodyPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.manageConfigCheckEdit);
            this.Controls.Add(this.canEditCheckEdit);
            this.Controls.Add(this.canChangeCheckOutOnEdit);
            this.Controls.Add(this.canDeleteCheckEdit);
            this.Controls.Add(this.canChangeCheckOutByEdit);
            this.Controls.Add(this.canCheckOutCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 131);
            this.Name = "SafeCustodyPermissionConfigView";
            this.Size = new System.Drawing.Size(477, 183);
            ((System.ComponentModel.ISupportInitialize)(this.canCheckOutCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canEditCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canDeleteCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canChangeCheckOutByEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canChangeCheckOutOnEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manageConfigCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit canCheckOutCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canEditCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canDeleteCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canChangeCheckOutByEdit;
        private DevExpress.XtraEditors.CheckEdit canChangeCheckOutOnEdit;
        private DevExpress.XtraEditors.CheckEdit manageConfigCheckEdit;
    }
}
