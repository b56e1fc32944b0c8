namespace IxmeVex.Infrastructure.Client.Views
{
    partial class DashboardPermissionConfigView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit allWidgetsCheckEdit;
        private DevExpress.XtraEditors.CheckedListBoxControl widgetsCheckedListBox;
        private System.Windows.Forms.BindingSource reportInfoBindingSource;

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
            this.allWidgetsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource();
            this.widgetsCheckedListBox = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.reportInfoBindingSource = new System.Windows.Forms.BindingSource();
            ((System.ComponentModel.ISupportInitialize)(this.allWidgetsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widgetsCheckedListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // allWidgetsCheckEdit
            // 
            this.allWidgetsCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "AllWidgets", true));
            this.allWidgetsCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.allWidgetsCheckEdit.Name = "allWidgetsCheckEdit";
            this.allWidgetsCheckEdit.Properties.Caption = "Access All Widgets";
            this.allWidgetsCheckEdit.Size = new System.Drawing.Size(129, 19);
            this.allWidgetsCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(IxmeVex.Infrastructure.Interface.Security.DashboardPermission);
            // 
            // widgetsCheckedListBox
            // 
            this.widgetsCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.widgetsCheckedListBox.Location = new System.Drawing.Point(171, 5);
            this.widgetsCheckedListBox.Name = "widgetsCheckedListBox";
            this.widgetsCheckedListBox.Size = new System.Drawing.Size(352, 106);
            this.widgetsCheckedListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.widgetsCheckedListBox.TabIndex = 1;
            this.widgetsCheckedListBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.allowedReportsCheckedListBox_ItemCheck);
            // 
            // reportInfoBindingSource
            // 
            this.reportInfoBindingSource.DataSource = typeof(IxmeVex.Infrastructure.Client.Views.DashboardPermissionConfigView.WidgetPermissionItem);
            // 
            // DashboardPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.widgetsCheckedListBox);
            this.Controls.Add(this.allWidgetsCheckEdit);
            this.MinimumSize = new System.Drawing.Size(221, 50);
            this.Name = "DashboardPermissionConfigView";
            this.Size = new System.Drawing.Size(548, 114);
            ((System.ComponentModel.ISupportInitialize)(this.allWidgetsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widgetsCheckedListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportInfoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
