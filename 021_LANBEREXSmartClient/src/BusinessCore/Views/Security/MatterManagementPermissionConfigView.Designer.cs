namespace LANBEREX.SmartClient.BusinessCore.Views.Security
{
    partial class MatterManagementPermissionConfigView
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
            this.canChangeMatterDivisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource();
            ((System.ComponentModel.ISupportInitialize)(this.canChangeMatterDivisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // canChangeMatterDivisionCheckEdit
            // 
            this.canChangeMatterDivisionCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanChangeDivision", true));
            this.canChangeMatterDivisionCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.canChangeMatterDivisionCheckEdit.Name = "canChangeMatterDivisionCheckEdit";
            this.canChangeMatterDivisionCheckEdit.Properties.Caption = "Change Division";
            this.canChangeMatterDivisionCheckEdit.Size = new System.Drawing.Size(178, 19);
            this.canChangeMatterDivisionCheckEdit.TabIndex = 1;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Security.MatterManagementPermission);
            // 
            // MatterManagementPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.canChangeMatterDivisionCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 131);
            this.Name = "MatterManagementPermissionConfigView";
            this.Size = new System.Drawing.Size(415, 131);
            ((System.ComponentModel.ISupportInitialize)(this.canChangeMatterDivisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit canChangeMatterDivisionCheckEdit;
    }
}
