namespace SelbeRa.SmartClient.Accounting.Report
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using LANBEREX.Accounting.Interface;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.BusinessCore.Views;
    using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using SelbeRa.Accounting.Resources;
    using SelbeRa.SmartClient.Accounting.Report.Reports;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using global::Microsoft.Practices.CompositeUI;
    using global::Microsoft.Practices.CompositeUI.SmartParts;

    [SmartPart]
    public class AgedCostRecoveriesReportParameterView : ReportParameterView
    {
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        public AgedCostRecoveriesReportParameterView()
        {
            this.InitializeComponent();

            this.actingPersonCheckEdit.DataBindings.Add("Checked", this.actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.respPersonCheckEdit.DataBindings.Add("Checked", this.respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.feeEarnerCheckEdit.DataBindings.Add("Checked", this.feeEarnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.balanceAsAtCheckEdit.DataBindings.Add("Checked", this.balanceAsAtDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.departmentCheckEdit.DataBindings.Add("Checked", this.departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            var groupings = EnumUtils.ToBindingList<AgedCostRecoveriesReportGrouping, AgedCostRecoveriesReportGroupingInfo>();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(groupings.ToArray());
            this.groupingComboBoxEdit.EditValue = groupings.FirstOrDefault(ei => (AgedCostRecoveriesReportGrouping)ei.InternalValue == AgedCostRecoveriesReportGrouping.Client);

            this.actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            this.respPersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        protected override void OnLoad(EventArgs e)
        {
            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            this.UpdateLookUp(divisions);

            var as1 = new EmployeeSelector(this.actingPersonButtonEdit);
            this.WorkItem.Items.Add(as1);

            var rp1 = new EmployeeSelector(this.respPersonButtonEdit);
            this.WorkItem.Items.Add(rp1);

            var fe1 = new EmployeeSelector(this.feeEarnerButtonEdit);
            this.WorkItem.Items.Add(fe1);

            this.OnApplyMySettings();

            if (this.config.DateRange1.HasValue)
            {
                this.dateRange1SpinEdit.Value = this.config.DateRange1.Value;
            }
            if (this.config.DateRange2.HasValue)
            {
                this.dateRange2SpinEdit.Value = this.config.DateRange2.Value;
            }
            if (this.config.DateRange3.HasValue)
            {
                this.dateRange3SpinEdit.Value = this.config.DateRange3.Value;
            }
            this.dateRangeCheckEdit.Checked = this.config.DateRangeSelected;

            this.departmentComboBoxEdit.Properties.Items.Clear();
            PropertyDataAggregate propertyData = this.BusinessCoreService.GetProperty(Constants.EmployeePropertyID.Department);
            this.departmentComboBoxEdit.Properties.Items.AddRange(new UIProperty(this.EntityTranslatorService.Translate<Property>(propertyData)).PropertyValues.Select(pv => pv.Value).ToArray());

            var labels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Matter }).ToList();
            this.matterLabelFilterUserControl1.BindMatterLabels(labels);
        }

        /// <summary>
        ///     Handles Validation
        /// </summary>
        public override bool ValidateChildren()
        {
            var isValid = base.ValidateChildren();

            // Validate Age Ranges
            this.ErrorProvider.ClearErrors();
            if (this.dateRangeCheckEdit.Checked)
            {
                // Check that the three range values are in ascending order
                var range1 = (double)this.dateRange1SpinEdit.Value;
                var range2 = (double)this.dateRange2SpinEdit.Value;
                var range3 = (double)this.dateRange3SpinEdit.Value;
                if (range1 >= range2 || range2 >= range3)
                {
                    this.ErrorProvider.SetError(this.dateRangeCheckEdit, UIResources.AgeRangeError);
                    isValid = false;
                }
            }

            return isValid;
        }

        public AgedCostRecoveriesReport GetReport()
        {
            return (AgedCostRecoveriesReport)this.Report;
        }

        private void UpdateLookUp(IList<Division> divisions)
        {
            IList<Division> list = new Division[] { null }.Concat(divisions).ToList();
            this.divisionsBindingSource.DataSource = list;
            this.divisionLookUpEdit.EditValue = null;
        }

        public UIAgedCostRecoveriesReportCriteria GetCriteria()
        {
            // Section 1
            long? actingPersonId = null;
            if (this.actingPersonCheckEdit.Checked &&
                this.actingPersonButtonEdit.EditValue != null &&
                this.actingPersonButtonEdit.EditValue is FormattedEmployee)
            {
                actingPersonId = ((EmployeeDecorator)(FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID;
            }

            long? respPersonId = null;
            if (this.respPersonCheckEdit.Checked &&
                this.respPersonButtonEdit.EditValue != null &&
                this.respPersonButtonEdit.EditValue is FormattedEmployee)
            {
                respPersonId = ((EmployeeDecorator)(FormattedEmployee)this.respPersonButtonEdit.EditValue).EmployeeID;
            }

            long? feeEarnerId = null;
            if (this.feeEarnerCheckEdit.Checked &&
                this.feeEarnerButtonEdit.EditValue != null &&
                this.feeEarnerButtonEdit.EditValue is FormattedEmployee)
            {
                feeEarnerId = ((EmployeeDecorator)(FormattedEmployee)this.feeEarnerButtonEdit.EditValue).EmployeeID;
            }

            var division = this.divisionLookUpEdit.EditValue as Division;

            var balanceAsAt = this.balanceAsAtCheckEdit.Checked && this.balanceAsAtDateEdit.EditValue != null ? this.balanceAsAtDateEdit.DateTime : DateTime.Today;

            // Section 2
            Range<DateTime?>[] ageRanges = null;
            if (this.dateRangeCheckEdit.Checked)
            {
                DateTime baseDate = balanceAsAt;
                double nWeek = (double)this.dateRange1SpinEdit.Value;
                double twoWeeks = (double)this.dateRange2SpinEdit.Value;
                double monthMax = (double)this.dateRange3SpinEdit.Value;

                if (nWeek < twoWeeks && twoWeeks < monthMax)
                {
                    ageRanges = new[]
                                    {
                                        new Range<DateTime?>(baseDate.AddDays(-nWeek), null),
                                        new Range<DateTime?>(baseDate.AddDays(-twoWeeks), baseDate.AddDays(-nWeek)),
                                        new Range<DateTime?>(baseDate.AddDays(-monthMax), baseDate.AddDays(-twoWeeks)),
                                        new Range<DateTime?>(null, baseDate.AddDays(-monthMax))
                                    };
                }
                else
                {
                    throw new ArgumentException("Age range in not in ascending order", "original");
                }
            }

            var criteria = new AgedWIPReportCriteria
                               {
                                   DivisionID = division?.DivisionID,
                                   ResponsiblePersonID = respPersonId,
                                   ActingPersonID = actingPersonId,
                                   FeeEarnerID = feeEarnerId,
                                   AgeRanges = ageRanges,
                                   BalanceAsAt = balanceAsAt,

                                   ReportOnBillingAmount = this.useBillingAmountCheckEdit.Checked,
                                   FeeEarnerDepartment = this.departmentCheckEdit.Checked ? ((string)this.departmentComboBoxEdit.EditValue)?.Trim() : null,

                                   WorkItemEntryTypes = new[] { (short)WorkItemEntryType.WorkItemEntry },

                                   IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false),
                                   IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                                   ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true),
                                   ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
                               };

            var grouping = (AgedCostRecoveriesReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem;

            OnSaveMySettings();

            return new UIAgedCostRecoveriesReportCriteria
                       {
                           SearchCriteria = criteria,
                           Grouping = grouping == null ? AgedCostRecoveriesReportGrouping.FeeEarner : (AgedCostRecoveriesReportGrouping)grouping.InternalValue
                       };
        }

        /// <summary>
        ///     Event handler method for 'CheckedChanged' of the controller date range check box edit.
        /// </summary>
        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.dateRangeCheckEdit.Checked)
            {
                this.dateRange1SpinEdit.Enabled = true;
                this.dateRange2SpinEdit.Enabled = true;
                this.dateRange3SpinEdit.Enabled = true;
            }
            else
            {
                this.dateRange1SpinEdit.Enabled = false;
                this.dateRange2SpinEdit.Enabled = false;
                this.dateRange3SpinEdit.Enabled = false;
            }

            this.ErrorProvider.ClearErrors();
        }

        /// <summary>
        ///     Handles "value changed" of the range spin edits
        /// </summary>
        private void dateRangeSpinEdit_ValueChanged(object sender, EventArgs e)
        {
            this.ErrorProvider.ClearErrors();
        }

        /// <summary>
        ///     Loads the saved view settings into the local "config" variable
        /// </summary>
        private void OnApplyMySettings()
        {
            this.config = this.GetViewConfig<AgedCostRecoveriesReportParameterConfig>();
            if (this.config == null)
            {
                this.config = new AgedCostRecoveriesReportParameterConfig();
            }
        }

        /// <summary>
        ///     Saves the current date range settings to the view configuration
        /// </summary>
        private void OnSaveMySettings()
        {
            // Update local variable before save
            this.config.DateRange1 = this.dateRange1SpinEdit.Value;
            this.config.DateRange2 = this.dateRange2SpinEdit.Value;
            this.config.DateRange3 = this.dateRange3SpinEdit.Value;
            this.config.DateRangeSelected = this.dateRangeCheckEdit.Checked;

            this.SaveViewConfig(this.config);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgedCostRecoveriesReportParameterView));
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRange1SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange2SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange3SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.balanceAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.balanceAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.useBillingAmountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useBillingAmountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(131, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(4, 29);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.respPersonCheckEdit.TabIndex = 2;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Enabled = false;
            this.respPersonButtonEdit.Location = new System.Drawing.Point(131, 29);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.respPersonButtonEdit.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(314, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = "Group By:";
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(131, 55);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.feeEarnerButtonEdit.TabIndex = 5;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(4, 55);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Fee Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.feeEarnerCheckEdit.TabIndex = 4;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(312, 55);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range (days):";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(131, 20);
            this.dateRangeCheckEdit.TabIndex = 14;
            this.dateRangeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(442, 3);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.groupingComboBoxEdit.TabIndex = 11;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(131, 81);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 7;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(4, 81);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.actingPersonCheckEdit.TabIndex = 6;
            // 
            // dateRange1SpinEdit
            // 
            this.dateRange1SpinEdit.EditValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Enabled = false;
            this.dateRange1SpinEdit.Location = new System.Drawing.Point(442, 54);
            this.dateRange1SpinEdit.Name = "dateRange1SpinEdit";
            this.dateRange1SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange1SpinEdit.Properties.IsFloatValue = false;
            this.dateRange1SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange1SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange1SpinEdit.TabIndex = 15;
            this.dateRange1SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange2SpinEdit
            // 
            this.dateRange2SpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Enabled = false;
            this.dateRange2SpinEdit.Location = new System.Drawing.Point(498, 54);
            this.dateRange2SpinEdit.Name = "dateRange2SpinEdit";
            this.dateRange2SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange2SpinEdit.Properties.IsFloatValue = false;
            this.dateRange2SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange2SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange2SpinEdit.TabIndex = 16;
            this.dateRange2SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange3SpinEdit
            // 
            this.dateRange3SpinEdit.EditValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Enabled = false;
            this.dateRange3SpinEdit.Location = new System.Drawing.Point(554, 54);
            this.dateRange3SpinEdit.Name = "dateRange3SpinEdit";
            this.dateRange3SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange3SpinEdit.Properties.IsFloatValue = false;
            this.dateRange3SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange3SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange3SpinEdit.TabIndex = 17;
            this.dateRange3SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // balanceAsAtDateEdit
            // 
            this.balanceAsAtDateEdit.EditValue = null;
            this.balanceAsAtDateEdit.Enabled = false;
            this.balanceAsAtDateEdit.Location = new System.Drawing.Point(442, 29);
            this.balanceAsAtDateEdit.Name = "balanceAsAtDateEdit";
            this.balanceAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.balanceAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.balanceAsAtDateEdit.Size = new System.Drawing.Size(162, 20);
            this.balanceAsAtDateEdit.TabIndex = 13;
            // 
            // balanceAsAtCheckEdit
            // 
            this.balanceAsAtCheckEdit.Location = new System.Drawing.Point(312, 29);
            this.balanceAsAtCheckEdit.Name = "balanceAsAtCheckEdit";
            this.balanceAsAtCheckEdit.Properties.Caption = "Balance As At:";
            this.balanceAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.balanceAsAtCheckEdit.TabIndex = 12;
            // 
            // useBillingAmountCheckEdit
            // 
            this.useBillingAmountCheckEdit.Location = new System.Drawing.Point(312, 81);
            this.useBillingAmountCheckEdit.Name = "useBillingAmountCheckEdit";
            this.useBillingAmountCheckEdit.Properties.Caption = "Report on Billing Amount if Present";
            this.useBillingAmountCheckEdit.Size = new System.Drawing.Size(199, 20);
            toolTipTitleItem1.Text = "Report on Billing Amount if Present";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.useBillingAmountCheckEdit.SuperTip = superToolTip1;
            this.useBillingAmountCheckEdit.TabIndex = 18;
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(131, 106);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.departmentComboBoxEdit.TabIndex = 9;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(4, 106);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 20);
            this.departmentCheckEdit.TabIndex = 8;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(610, 3);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 90);
            this.matterLabelFilterUserControl1.TabIndex = 19;
            // 
            // AgedCostRecoveriesReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.balanceAsAtDateEdit);
            this.Controls.Add(this.useBillingAmountCheckEdit);
            this.Controls.Add(this.balanceAsAtCheckEdit);
            this.Controls.Add(this.dateRange3SpinEdit);
            this.Controls.Add(this.dateRange2SpinEdit);
            this.Controls.Add(this.dateRange1SpinEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(613, 145);
            this.Name = "AgedCostRecoveriesReportParameterView";
            this.Size = new System.Drawing.Size(989, 146);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useBillingAmountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private Member Variables
        private AgedCostRecoveriesReportParameterConfig config;
        private System.ComponentModel.IContainer components;
        private LookUpEdit divisionLookUpEdit;
        private LabelControl labelControl1;
        private BindingSource divisionsBindingSource;
        private CheckEdit respPersonCheckEdit;
        private ButtonEdit respPersonButtonEdit;
        private LabelControl labelControl2;
        private ButtonEdit feeEarnerButtonEdit;
        private CheckEdit feeEarnerCheckEdit;
        private CheckEdit dateRangeCheckEdit;
        private ComboBoxEdit groupingComboBoxEdit;
        private ButtonEdit actingPersonButtonEdit;
        private CheckEdit actingPersonCheckEdit;
        private SpinEdit dateRange1SpinEdit;
        private SpinEdit dateRange2SpinEdit;
        private SpinEdit dateRange3SpinEdit;
        private DateEdit balanceAsAtDateEdit;
        private CheckEdit balanceAsAtCheckEdit;
        private CheckEdit useBillingAmountCheckEdit;
        private ComboBoxEdit departmentComboBoxEdit;
        private CheckEdit departmentCheckEdit;
        private MatterLabelFilterUserControl matterLabelFilterUserControl1;
        #endregion
    }
}
