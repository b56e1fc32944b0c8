/*
 * Search bar for employees that adds a Show Inactive check box to the advanced panel and hands out
 * one UIEmployeeSearchCriteria, refreshed from the check box on each search click.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public class EmployeeSearchBarView : SearchBarView
    {
        private IContainer components;
        private CheckEdit showInactiveCheckEdit;

        public EmployeeSearchBarView()
        {
            InitializeComponent();
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // Copied before the base call so the criteria raised with the search already holds the
            // current check state.
            criteria.ShowInactive = showInactiveCheckEdit.Checked;
            base.OnSearchClick(e);
        }
        /// <summary>
        /// One instance for the view's lifetime; SearchCriteria returns it each time.
        /// </summary>
        private UIEmployeeSearchCriteria criteria = new UIEmployeeSearchCriteria();
        public override SearchCriteria SearchCriteria
        {
            get { return criteria; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.showInactiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showInactiveCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.showInactiveCheckEdit);
            this.advancedPanel.Size = new System.Drawing.Size(687, 59);
            // 
            // showInactiveCheckEdit
            // 
            this.showInactiveCheckEdit.Location = new System.Drawing.Point(15, 28);
            this.showInactiveCheckEdit.Name = "showInactiveCheckEdit";
            this.showInactiveCheckEdit.Properties.Caption = "Show Inactive";
            this.showInactiveCheckEdit.Size = new System.Drawing.Size(104, 19);
            this.showInactiveCheckEdit.TabIndex = 0;
            // 
            // EmployeeSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "EmployeeSearchBarView";
            this.Size = new System.Drawing.Size(693, 92);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showInactiveCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    
}
