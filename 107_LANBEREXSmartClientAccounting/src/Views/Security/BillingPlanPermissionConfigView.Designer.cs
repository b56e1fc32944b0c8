namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class BillingPlanPermissionConfigView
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
            this.canMatterEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.canGlobalEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.canMatterEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canGlobalEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.BillingPlanPermission);
            // 
            // canMatterEdit
            // 
            this.canMatterEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanEditMatter", true));
            this.canMatterEdit.Location = new System.Drawing.Point(3, 3);
            this.canMatterEdit.Name = "canMatterEdit";
            this.canMatterEdit.Properties.Caption = "Edit Matter Billing Plan";
            this.canMatterEdit.Size = new System.Drawing.Size(194, 19);
            this.canMatterEdit.TabIndex = 0;
            // 
            // canGlobalEdit
            // 
            this.canGlobalEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanEditGlobal", true));
            this.canGlobalEdit.Location = new System.Drawing.Point(3, 28);
            this.canGlobalEdit.Name = "canGlobalEdit";
            this.canGlobalEdit.Properties.Caption = "Edit Global Billing Plan";
            this.canGlobalEdit.Size = new System.Drawing.Size(153, 19);
            this.canGlobalEdit.TabIndex = 1;
            // 
            // BillingPlanPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.canMatterEdit);
            this.Controls.Add(this.canGlobalEdit);
            this.MinimumSize = new System.Drawing.Size(415, 60);
            this.Name = "BillingPlanPermissionConfigView";
            this.Size = new System.Drawing.Size(641, 60);
            ((System.ComponentModel.ISupportInitialize)(this.canMatterEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canGlobalEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit canMatterEdit;
        private DevExpress.XtraEditors.CheckEdit canGlobalEdit;
    }
}
