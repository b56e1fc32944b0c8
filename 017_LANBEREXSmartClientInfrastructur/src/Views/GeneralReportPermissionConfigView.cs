/*
 * Edits the report permission of one role in a form bound to a ReportPermission object. LoadData
 * sets the permission that this view shares with its handlers. It binds two check boxes to the
 * permission's all-reports and unrestricted-data flags. It then fills a checked list with the
 * reports marked to show in the report browser, each one checked if its name is already in
 * AllowedReports. Ticking or clearing a list item writes straight into AllowedReports through the
 * ItemCheck handler, so the handler needs LoadData to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    [SmartPart]
    public class GeneralReportPermissionConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        #region Services

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        #endregion

        private ReportPermission _permission;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit accessAllReportsCheckEdit;
        private DevExpress.XtraEditors.CheckedListBoxControl allowedReportsCheckedListBox;
        private System.Windows.Forms.BindingSource reportInfoBindingSource;
        private DevExpress.XtraEditors.CheckEdit unrestrictedDataCheckEdit;

        public GeneralReportPermissionConfigView()
        {
            InitializeComponent();
        }

        public void LoadData(BDPrincipalPermission permission)
        {
            // Casting through object lets the general permission be cast to ReportPermission; any
            // other concrete type throws InvalidCastException here.
            this._permission = (ReportPermission)(object)permission;
            this.permissionBindingSource.DataSource = this._permission;
            foreach (var item in this.ReportRegistry.FindReports()
                .Where(rp => rp.ShowInReportBrowser)
                .Select(rp => new ReportPermissionItem(rp) { Allowed = this._permission.AllowedReports.Contains(rp.ReportName) }))
            {
                // The item's Allowed flag sets its first check state. After that, the handler
                // keeps AllowedReports in step and does not touch Allowed.
                this.allowedReportsCheckedListBox.Items.Add(item, item.Allowed ? CheckState.Checked : CheckState.Unchecked);
            }
        }

        public void Commit()
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AccessAllReports writes back on each property change. UnrestrictedData uses the default
        /// update mode of Binding, which is on validation.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralReportPermissionConfigView));
            this.accessAllReportsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource();
            this.allowedReportsCheckedListBox = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.reportInfoBindingSource = new System.Windows.Forms.BindingSource();
            this.unrestrictedDataCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.accessAllReportsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowedReportsCheckedListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unrestrictedDataCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // accessAllReportsCheckEdit
            // 
            this.accessAllReportsCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "AccessAllReports", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.accessAllReportsCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.accessAllReportsCheckEdit.Name = "accessAllReportsCheckEdit";
            this.accessAllReportsCheckEdit.Properties.Caption = "Access All Reports";
            this.accessAllReportsCheckEdit.Size = new System.Drawing.Size(129, 19);
            this.accessAllReportsCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(ReportPermission);
            // 
            // allowedReportsCheckedListBox
            // 
            this.allowedReportsCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.allowedReportsCheckedListBox.Location = new System.Drawing.Point(171, 5);
            this.allowedReportsCheckedListBox.Name = "allowedReportsCheckedListBox";
            this.allowedReportsCheckedListBox.Size = new System.Drawing.Size(352, 106);
            this.allowedReportsCheckedListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.allowedReportsCheckedListBox.TabIndex = 1;
            this.allowedReportsCheckedListBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.allowedReportsCheckedListBox_ItemCheck);
            // 
            // reportInfoBindingSource
            // 
            this.reportInfoBindingSource.DataSource = typeof(ReportPermissionItem);
            // 
            // unrestrictedDataCheckEdit
            // 
            this.unrestrictedDataCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "UnrestrictedData", true));
            this.unrestrictedDataCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.unrestrictedDataCheckEdit.Name = "unrestrictedDataCheckEdit";
            this.unrestrictedDataCheckEdit.Properties.Caption = "Unrestricted Data Access";
            this.unrestrictedDataCheckEdit.Size = new System.Drawing.Size(162, 19);
            toolTipTitleItem1.Text = "Unrestricted Data Access";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.unrestrictedDataCheckEdit.SuperTip = superToolTip1;
            this.unrestrictedDataCheckEdit.TabIndex = 0;
            // 
            // GeneralReportPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.allowedReportsCheckedListBox);
            this.Controls.Add(this.unrestrictedDataCheckEdit);
            this.Controls.Add(this.accessAllReportsCheckEdit);
            this.MinimumSize = new System.Drawing.Size(221, 50);
            this.Name = "GeneralReportPermissionConfigView";
            this.Size = new System.Drawing.Size(548, 114);
            ((System.ComponentModel.ISupportInitialize)(this.accessAllReportsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowedReportsCheckedListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unrestrictedDataCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #region Aux Classes
        
        /// <summary>
        /// Wraps one ReportInfo for the checked list and carries the report name that the check
        /// handler adds or removes.
        /// </summary>
        private class ReportPermissionItem
        {
            public ReportPermissionItem(ReportInfo info)
            {
                this._reportInfo = info;
            }

            private ReportInfo _reportInfo;
            private bool _allowed;

            /// <summary>
            /// Trimming '/' covers a missing category: FirstOrDefault gives null, so "/Sales"
            /// becomes "Sales", while category "Finance" and name "Summary" give "Finance/Summary".
            /// </summary>
            public string Name { get { return string.Format("{0}/{1}", this._reportInfo.Categories.FirstOrDefault(), this._reportInfo.DisplayName).Trim('/'); } }
            public string ReportName { get { return this._reportInfo.ReportName; } }
            public bool Allowed { get { return this._allowed; } set { this._allowed = value; } }

            /// <summary>
            /// Supplies the text the list shows for the item.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }

        #endregion

        private void allowedReportsCheckedListBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // Items hold ListBoxItem wrappers, so the ReportPermissionItem is taken from Value at
            // the event's index.
            var itemValue = (ReportPermissionItem)((DevExpress.XtraEditors.Controls.ListBoxItem)this.allowedReportsCheckedListBox.Items[e.Index]).Value;
            if (e.State == CheckState.Checked)
            {
                this._permission.AllowedReports.Add(itemValue.ReportName);
            }
            else
            {
                this._permission.AllowedReports.Remove(itemValue.ReportName);
            }
        }
    }
}
