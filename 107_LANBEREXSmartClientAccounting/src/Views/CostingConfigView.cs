/*
 * Shows costing entries (effective-from date, job title, hourly cost) in an editable grid on a
 * settings page, and saves edits back through the accounting service. LoadSettings must run first:
 * it creates the tracking list that validation, Commit and the Add button all use, and it fills
 * the job-title choices. Commit validates, sends updated entries and deleted IDs in one call, then
 * reloads from the service. Add and Delete only change the local list; nothing reaches the service
 * until Commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class CostingConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        [ServiceDependency]
        public IAccountingService AccountingService {get;set;}
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IReportRegistryService ReportRegistry{get;set;}
        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }
        /// <summary>
        /// Null until LoadSettings runs. It wraps each domain costing in a UICosting and tracks
        /// updates and deletions for Commit.
        /// </summary>
        private DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Costing, UICosting> _costings;

        public CostingConfigView()
        {
            InitializeComponent();
        }

        public void LoadSettings()
        {
            // Each load replaces the list and rebinds the grid, so any unsaved edits are
            // discarded.
            var costings = AccountingService.FindCostings(new LANBEREX.Accounting.Interface.DataTypes.CostingsCriteria());
            _costings = new DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Costing, UICosting>(costings.ToList(), ct => new UICosting(ct));
            costingBindingSource.DataSource = _costings;

            // Job-title choices come from property 4000, translated and wrapped as UIProperty.
            // Only the value strings go into the combo, and it is cleared first so reloading does
            // not duplicate them.
            var jobTitleValues = BusinessCoreService.GetProperty(4000L);
            var jobTitleProperty=new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIProperty(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Property>(jobTitleValues));
            jobTitleItemComboBox.Items.Clear();
            jobTitleItemComboBox.Items.AddRange(jobTitleProperty.PropertyValues.Select(pv => pv.Value).ToArray());
        }

        public override bool ValidateChildren()
        {
            bool result = true;

            result = base.ValidateChildren();
            // Only updated entries are checked. One blank or whitespace job title turns the result
            // false even if base validation passed.
            if (_costings.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(co => String.IsNullOrWhiteSpace(co.Inner.JobTitle)))
            {
                MessageBoxService.Show("The job title field must be specified for all entries.");
                result = false;
            }
            return result;
        }

        public bool Commit()
        {
            if (!ValidateChildren())
                return false;
            // Updated entries are sent as their inner domain objects; deletions are sent as
            // CostingID values only. On failure the message is shown and the edits stay in the
            // list for another try.
            try
            {
                AccountingService.SaveCostings(_costings.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Select(cc => cc.Inner).ToArray(),
                    _costings.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deleted).Select(defn => defn.CostingID).ToList());
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, "Edit Costings");
                return false;
            }

            // Reloading after a save replaces the tracked changes with the service's current data.
            LoadSettings();
            return true;
        }

        /// <summary>
        /// Does nothing; edits remain until the next LoadSettings.
        /// </summary>
        public void Cancel()
        { }

        private void addPlanButton_Click(object sender, EventArgs e)
        {
            // The new row starts with the current time as its effective-from date. Focus then
            // moves to its job-title cell with the editor open, since a blank title fails
            // validation.
            UICosting costing = _costings.AddNew();
            costing.EffectiveFrom = DateTime.Now;
            costingGridView.FocusedRowHandle = costingGridView.GetRowHandle(_costings.IndexOf(costing));
            costingGridView.FocusedColumn = colJobTitle;
            costingGridView.ShowEditor();
        }

        private void deletePlanButton_Click(object sender, EventArgs e)
        {
            // Ignores clicks when no costing row is focused. The row is removed only after a Yes
            // confirmation, and the service sees the deletion only on Commit.
            if (!(costingGridView.GetFocusedRow() is UICosting))
                return;
            if (MessageBoxService.Show("Are you sure you want to delete this costing?", "Costing Config",
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) 
                    == System.Windows.Forms.DialogResult.Yes)
            {
                costingGridView.DeleteRow(costingGridView.FocusedRowHandle);
            }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid columns bind by field name to UICosting properties. The job-title combo is
        /// sorted with typing disabled, so only values loaded by LoadSettings can be chosen. Hourly
        /// cost is displayed as currency.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.costingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.costingGridControl = new DevExpress.XtraGrid.GridControl();
            this.costingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colJobTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.jobTitleItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colHourlyCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEffectiveFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.enablePlanCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.addPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.deletePlanButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.costingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costingGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
            this.SuspendLayout();
            this.costingBindingSource.DataSource = typeof(UICosting);
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.costingGridControl);
            this.groupControl1.Controls.Add(this.addPlanButton);
            this.groupControl1.Controls.Add(this.deletePlanButton);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(742, 437);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Costing";
            this.costingGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.costingGridControl.DataSource = this.costingBindingSource;
            this.costingGridControl.Location = new System.Drawing.Point(13, 31);
            this.costingGridControl.MainView = this.costingGridView;
            this.costingGridControl.Name = "costingGridControl";
            this.costingGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.jobTitleItemComboBox,
            this.enablePlanCheckEdit,
            this.defaultCheckEdit});
            this.costingGridControl.ShowOnlyPredefinedDetails = true;
            this.costingGridControl.Size = new System.Drawing.Size(716, 359);
            this.costingGridControl.TabIndex = 0;
            this.costingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.costingGridView});
            this.costingGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.costingGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.costingGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colJobTitle,
            this.colHourlyCost,
            this.colEffectiveFrom});
            this.costingGridView.GridControl = this.costingGridControl;
            this.costingGridView.Name = "costingGridView";
            this.costingGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.costingGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.costingGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.costingGridView.OptionsView.ShowGroupPanel = false;
            this.costingGridView.OptionsView.ShowIndicator = false;
            this.costingGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            this.costingGridView.RowHeight = 21;
            this.colJobTitle.Caption = "Job Title";
            this.colJobTitle.ColumnEdit = this.jobTitleItemComboBox;
            this.colJobTitle.FieldName = "JobTitle";
            this.colJobTitle.Name = "colJobTitle";
            this.colJobTitle.Visible = true;
            this.colJobTitle.VisibleIndex = 1;
            this.colJobTitle.Width = 306;
            this.jobTitleItemComboBox.AutoHeight = false;
            this.jobTitleItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.jobTitleItemComboBox.Name = "jobTitleItemComboBox";
            this.jobTitleItemComboBox.Sorted = true;
            this.jobTitleItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.colHourlyCost.AppearanceHeader.Options.UseTextOptions = true;
            this.colHourlyCost.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colHourlyCost.DisplayFormat.FormatString = "c2";
            this.colHourlyCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colHourlyCost.FieldName = "HourlyCost";
            this.colHourlyCost.Name = "colHourlyCost";
            this.colHourlyCost.Visible = true;
            this.colHourlyCost.VisibleIndex = 2;
            this.colHourlyCost.Width = 307;
            this.colEffectiveFrom.FieldName = "EffectiveFrom";
            this.colEffectiveFrom.Name = "colEffectiveFrom";
            this.colEffectiveFrom.OptionsColumn.FixedWidth = true;
            this.colEffectiveFrom.Visible = true;
            this.colEffectiveFrom.VisibleIndex = 0;
            this.colEffectiveFrom.Width = 101;
            this.enablePlanCheckEdit.AutoHeight = false;
            this.enablePlanCheckEdit.Caption = "Check";
            this.enablePlanCheckEdit.Name = "enablePlanCheckEdit";
            this.defaultCheckEdit.AutoHeight = false;
            this.defaultCheckEdit.Caption = "Check";
            this.defaultCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.defaultCheckEdit.Name = "defaultCheckEdit";
            this.addPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addPlanButton.Location = new System.Drawing.Point(13, 396);
            this.addPlanButton.Name = "addPlanButton";
            this.addPlanButton.Size = new System.Drawing.Size(75, 23);
            this.addPlanButton.TabIndex = 1;
            this.addPlanButton.Text = "Add";
            this.addPlanButton.Click += new System.EventHandler(this.addPlanButton_Click);
            this.deletePlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deletePlanButton.Location = new System.Drawing.Point(94, 396);
            this.deletePlanButton.Name = "deletePlanButton";
            this.deletePlanButton.Size = new System.Drawing.Size(75, 23);
            this.deletePlanButton.TabIndex = 2;
            this.deletePlanButton.Text = "Delete";
            this.deletePlanButton.Click += new System.EventHandler(this.deletePlanButton_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "CostingConfigView";
            this.Size = new System.Drawing.Size(742, 437);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.costingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costingGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource costingBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl costingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView costingGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit enablePlanCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
        private DevExpress.XtraEditors.SimpleButton addPlanButton;
        private DevExpress.XtraEditors.SimpleButton deletePlanButton;
        private DevExpress.XtraGrid.Columns.GridColumn colJobTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colHourlyCost;
        private DevExpress.XtraGrid.Columns.GridColumn colEffectiveFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox jobTitleItemComboBox;
    }
}
