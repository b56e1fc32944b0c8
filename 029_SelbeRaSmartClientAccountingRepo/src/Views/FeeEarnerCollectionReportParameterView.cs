/*
 * Builds a WinForms parameter panel for a fee earner collection report and turns the user's
 * choices into a FeeEarnerCollectionReportCriteria. The constructor creates the controls and ties
 * each filter check box to its editor's Enabled state. OnLoad uses the injected services to fill
 * the department, grouping and matter label lists, registers employee selectors with the WorkItem,
 * and locks the fee earner filter to the current user when the report permission is missing.
 * GetCriteria then reads the controls, plus the accounting configuration, to derive the period and
 * filters.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library.Security;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class FeeEarnerCollectionReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Properties marked ServiceDependency are filled by the CompositeUI container. OnLoad and
        /// GetCriteria call them, so they must be set before either runs.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        
        public FeeEarnerCollectionReportParameterView()
        {
            InitializeComponent();

            // Each check box's Checked is bound to its editor's Enabled, with formatting off and
            // OnPropertyChanged updates, so ticking a box enables the editor at once. The designer
            // starts every editor disabled, which matches the unchecked boxes.
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            respPersonCheckEdit.DataBindings.Add("Checked", respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // With the period combo defaulting to "MTD", the first period covers the first of the
            // current month through today.
            activityMaxDateEdit.DateTime = DateTime.Today;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // One EmployeeSelector is made per employee button edit, and each is kept in the
            // WorkItem's item collection.
            EmployeeSelector feeEarnerSelector = new EmployeeSelector(feeEarnerButtonEdit);
            WorkItem.Items.Add(feeEarnerSelector);
            EmployeeSelector actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
            WorkItem.Items.Add(actingPersonSelector);
            EmployeeSelector respPersonSelector = new EmployeeSelector(respPersonButtonEdit);
            WorkItem.Items.Add(respPersonSelector);

            // Without this permission the fee earner filter is forced on. Setting Checked also
            // enables the editor through the binding. It is filled with the current user's
            // employee, and both the box and the editor are made read-only.
            ReportPermission reportPermission = new ReportPermission("report://Accounting/FeeEarnerPerformanceReport", true);
            if (!reportPermission.IsGranted())
            {
                feeEarnerCheckEdit.Checked = true;
                feeEarnerButtonEdit.EditValue = new FormattedEmployee(LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().Employee);
                feeEarnerCheckEdit.Properties.ReadOnly = feeEarnerButtonEdit.Properties.ReadOnly = true;
            }

            departmentComboBoxEdit.Properties.Items.Clear();
            // Department choices come from the values of the employee Department property. Only
            // the value strings are added, so GetCriteria reads the selection back as a string.
            PropertyDataAggregate dpa = BusinessCoreService.GetProperty(Constants.EmployeePropertyID.Department);
            UIProperty p = new UIProperty(EntityTranslatorService.Translate<Property>(dpa));
            departmentComboBoxEdit.Properties.Items.AddRange(p.PropertyValues.Select(pv => pv.Value).ToArray());

            // The grouping list is built from the enum's info objects, and FeeEarner is
            // preselected. FirstOrDefault gives null if no info matches that value.
            var groupingInfos = EnumUtils.ToBindingList<FeeEarnerCollectionReportGrouping, FeeEarnerCollectionReportGroupingInfo>();
            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(groupingInfos.ToArray());
            groupingComboBoxEdit.EditValue = groupingInfos.FirstOrDefault(ei => ei.InternalValue == FeeEarnerCollectionReportGrouping.FeeEarner);

            // Only labels of the Matter type are fetched. The filter control later returns both
            // included and excluded label IDs and operators from this list.
            var labels = AccountingService.FindLabels(new LabelCriteria() { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();           
            matterLabelFilterUserControl1.BindMatterLabels(labels);
        }

        /// <summary>
        /// Validate this view.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        /// <summary>
        /// GetCriteria
        /// </summary>
        /// <returns></returns>
        public FeeEarnerCollectionReportCriteria GetCriteria()
        {
            // The configuration is fetched on every call, and only FinancialYearStart's month and
            // day are used, for the YTD branch.
            AccountingConfig agc = AccountingService.GetAccountingConfig();

            Range<DateTime> period;
            // Index 0 is "MTD", the first item in the designer list. That range runs from midnight
            // on day 1 of the selected month to the selected date, with the time dropped.
            if (periodComboBoxEdit.SelectedIndex == 0)
            {
                period = new Range<DateTime>(new DateTime(activityMaxDateEdit.DateTime.Year, activityMaxDateEdit.DateTime.Month, 1, 0, 0, 0, DateTimeKind.Local), activityMaxDateEdit.DateTime.Date);
            }
            else
            {
                // The YTD start takes the financial year start's month and day in the selected
                // date's year. If that falls after the selected date, it moves back one year.
                // Example: with a start of day 1 of month 7 and a selected date of day 10 of month
                // 3, the start is day 1 of month 7 in the year before.
                DateTime periodStart = new DateTime(activityMaxDateEdit.DateTime.Year, agc.FinancialYearStart.Month, agc.FinancialYearStart.Day, 0, 0, 0, DateTimeKind.Local);

                // Historical YTD
                periodStart = periodStart <= activityMaxDateEdit.DateTime.Date ? periodStart : periodStart.AddYears(-1);
                period = new Range<DateTime>(periodStart, activityMaxDateEdit.DateTime.Date);
            }
            // The cast relies on the combo holding only the info objects added in OnLoad.
            FeeEarnerCollectionReportGroupingInfo grouping = (FeeEarnerCollectionReportGroupingInfo)groupingComboBoxEdit.SelectedItem;
            // FeeEarnerID is set only when its box is checked and an employee is chosen.
            // TimeResolution is Value only for the month, then department, then fee earner
            // grouping. Department is trimmed and stays null when its box is unchecked or nothing
            // is picked. Grouping and AdjustBudgetForLeave are fixed here. The matter label
            // getters are called with true to read the exclusions.
            FeeEarnerCollectionReportCriteria criteria = new FeeEarnerCollectionReportCriteria()
            {
                Period = period,
                FeeEarnerID = feeEarnerCheckEdit.Checked && feeEarnerButtonEdit.EditValue != null ? ((FormattedEmployee)feeEarnerButtonEdit.EditValue).EmployeeID : null,
                TimeResolution = grouping.InternalValue == FeeEarnerCollectionReportGrouping.MonthThenByDepartmentThenByFeeEarner ? TimeResolution.Value : TimeResolution.None,
                Grouping = WIPBillingCollectionGrouping.None,
                Department = departmentCheckEdit.Checked ? ((string)departmentComboBoxEdit.EditValue)?.Trim() : null,
                DisplayGroupBy = grouping.InternalValue,
                AdjustBudgetForLeave = true,
                ShowDetails = showDetailsCheckEdit.Checked,
                IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(),
                IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(),
                ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };

            return criteria;
        }


        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the binding sources created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            matterCategoryBindingSource = new BindingSource(this.components);
            divisionsBindingSource = new BindingSource(this.components);
            statusBindingSource = new BindingSource(this.components);
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            periodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            activityMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            showDetailsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            characteristicsBindingSource = new BindingSource(this.components);
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)matterCategoryBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)divisionsBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)statusBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)periodComboBoxEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)activityMaxDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)activityMaxDateEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)showDetailsCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)feeEarnerButtonEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)feeEarnerCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)characteristicsBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)actingPersonButtonEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)actingPersonCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)respPersonButtonEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)respPersonCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)departmentComboBoxEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)departmentCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupingComboBoxEdit.Properties).BeginInit();
            SuspendLayout();
            // 
            // statusBindingSource
            // 
            statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.Controls.Add(labelControl2);
            panelControl1.Controls.Add(periodComboBoxEdit);
            panelControl1.Controls.Add(activityMaxDateEdit);
            panelControl1.Location = new System.Drawing.Point(139, 3);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(180, 20);
            panelControl1.TabIndex = 53;
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(77, 4);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(10, 13);
            labelControl2.TabIndex = 0;
            labelControl2.Text = "to";
            // 
            // periodComboBoxEdit
            // 
            periodComboBoxEdit.EditValue = "MTD";
            periodComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            periodComboBoxEdit.Name = "periodComboBoxEdit";
            periodComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            periodComboBoxEdit.Properties.Items.AddRange(new object[] {
            "MTD",
            "YTD"});
            periodComboBoxEdit.Size = new System.Drawing.Size(71, 20);
            periodComboBoxEdit.TabIndex = 54;
            // 
            // activityMaxDateEdit
            // 
            activityMaxDateEdit.EditValue = null;
            activityMaxDateEdit.Location = new System.Drawing.Point(93, 0);
            activityMaxDateEdit.Name = "activityMaxDateEdit";
            activityMaxDateEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            activityMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            activityMaxDateEdit.Properties.NullText = "[Anytime]";
            activityMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            activityMaxDateEdit.TabIndex = 1;
            // 
            // showDetailsCheckEdit
            // 
            showDetailsCheckEdit.Location = new System.Drawing.Point(354, 82);
            showDetailsCheckEdit.Name = "showDetailsCheckEdit";
            showDetailsCheckEdit.Properties.Caption = "Show details";
            showDetailsCheckEdit.Size = new System.Drawing.Size(186, 20);
            showDetailsCheckEdit.TabIndex = 9;
            showDetailsCheckEdit.ToolTip = "Show Matter Details";
            // 
            // feeEarnerButtonEdit
            // 
            feeEarnerButtonEdit.Enabled = false;
            feeEarnerButtonEdit.Location = new System.Drawing.Point(139, 29);
            feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            feeEarnerButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            feeEarnerButtonEdit.Size = new System.Drawing.Size(180, 20);
            feeEarnerButtonEdit.TabIndex = 6;
            // 
            // feeEarnerCheckEdit
            // 
            feeEarnerCheckEdit.Location = new System.Drawing.Point(8, 29);
            feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            feeEarnerCheckEdit.Properties.Caption = "Fee Earner:";
            feeEarnerCheckEdit.Size = new System.Drawing.Size(123, 20);
            feeEarnerCheckEdit.TabIndex = 5;
            // 
            // characteristicsBindingSource
            // 
            characteristicsBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristicsInfo);
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(10, 6);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(94, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Assessment Period:";
            // 
            // actingPersonButtonEdit
            // 
            actingPersonButtonEdit.Enabled = false;
            actingPersonButtonEdit.Location = new System.Drawing.Point(139, 107);
            actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            actingPersonButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            actingPersonButtonEdit.Size = new System.Drawing.Size(180, 20);
            actingPersonButtonEdit.TabIndex = 4;
            actingPersonButtonEdit.Visible = false;
            // 
            // actingPersonCheckEdit
            // 
            actingPersonCheckEdit.Location = new System.Drawing.Point(8, 107);
            actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            actingPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            actingPersonCheckEdit.TabIndex = 3;
            actingPersonCheckEdit.Visible = false;
            // 
            // respPersonButtonEdit
            // 
            respPersonButtonEdit.Enabled = false;
            respPersonButtonEdit.Location = new System.Drawing.Point(139, 81);
            respPersonButtonEdit.Name = "respPersonButtonEdit";
            respPersonButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            respPersonButtonEdit.Size = new System.Drawing.Size(180, 20);
            respPersonButtonEdit.TabIndex = 2;
            respPersonButtonEdit.Visible = false;
            // 
            // respPersonCheckEdit
            // 
            respPersonCheckEdit.Location = new System.Drawing.Point(8, 81);
            respPersonCheckEdit.Name = "respPersonCheckEdit";
            respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            respPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            respPersonCheckEdit.TabIndex = 1;
            respPersonCheckEdit.Visible = false;
            // 
            // departmentComboBoxEdit
            // 
            departmentComboBoxEdit.Enabled = false;
            departmentComboBoxEdit.Location = new System.Drawing.Point(139, 55);
            departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            departmentComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            departmentComboBoxEdit.Size = new System.Drawing.Size(180, 20);
            departmentComboBoxEdit.TabIndex = 74;
            // 
            // departmentCheckEdit
            // 
            departmentCheckEdit.Location = new System.Drawing.Point(8, 56);
            departmentCheckEdit.Name = "departmentCheckEdit";
            departmentCheckEdit.Properties.Caption = "Department:";
            departmentCheckEdit.Size = new System.Drawing.Size(119, 20);
            departmentCheckEdit.TabIndex = 73;
            // 
            // groupingComboBoxEdit
            // 
            groupingComboBoxEdit.EditValue = "";
            groupingComboBoxEdit.Location = new System.Drawing.Point(481, 4);
            groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            groupingComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            groupingComboBoxEdit.Size = new System.Drawing.Size(211, 20);
            groupingComboBoxEdit.TabIndex = 76;
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(355, 6);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(48, 13);
            labelControl3.TabIndex = 75;
            labelControl3.Text = "Group By:";
            // 
            // matterLabelFilterUserControl1
            // 
            matterLabelFilterUserControl1.Location = new System.Drawing.Point(347, 26);
            matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            matterLabelFilterUserControl1.Size = new System.Drawing.Size(355, 60);
            matterLabelFilterUserControl1.TabIndex = 77;
            // 
            // FeeEarnerCollectionReportParameterView
            //
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(matterLabelFilterUserControl1);
            Controls.Add(groupingComboBoxEdit);
            Controls.Add(labelControl3);
            Controls.Add(departmentComboBoxEdit);
            Controls.Add(departmentCheckEdit);
            Controls.Add(labelControl1);
            Controls.Add(panelControl1);
            Controls.Add(respPersonCheckEdit);
            Controls.Add(actingPersonCheckEdit);
            Controls.Add(feeEarnerCheckEdit);
            Controls.Add(respPersonButtonEdit);
            Controls.Add(actingPersonButtonEdit);
            Controls.Add(feeEarnerButtonEdit);
            Controls.Add(showDetailsCheckEdit);
            MinimumSize = new System.Drawing.Size(653, 88);
            Name = "FeeEarnerCollectionReportParameterView";
            Size = new System.Drawing.Size(717, 140);
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)matterCategoryBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)divisionsBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)statusBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)periodComboBoxEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)activityMaxDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)activityMaxDateEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)showDetailsCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)feeEarnerButtonEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)feeEarnerCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)characteristicsBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)actingPersonButtonEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)actingPersonCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)respPersonButtonEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)respPersonCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)departmentComboBoxEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)departmentCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupingComboBoxEdit.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The acting and responsible person editors and check boxes are hidden by the designer,
        /// and GetCriteria reads neither of them.
        /// </summary>
        private BindingSource matterCategoryBindingSource;
        private BindingSource divisionsBindingSource;
        private BindingSource statusBindingSource;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit activityMaxDateEdit;
        private DevExpress.XtraEditors.CheckEdit showDetailsCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private BindingSource characteristicsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Its items are "MTD" then "YTD". GetCriteria depends on this order through SelectedIndex.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit periodComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;

        #endregion


    }
}
