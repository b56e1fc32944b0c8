/*
 * Collects the parameters for a profit and loss report in a WinForms/DevExpress panel and turns
 * them into a ProfitLossStatementReportCriteria. On load it pulls the accounting config, journals,
 * cost centres, divisions and budget sets from the injected IAccountingService, fills the pickers
 * and sets defaults. Two period selectors follow one pattern: picking a preset type writes the
 * start and end dates, while editing either date by hand switches the selector to Custom.
 * GetCriteria reads every control at the moment it is called and adds the comparison period only
 * when its checkbox is ticked. The config field is shared state that the FinancialYear presets
 * read, so OnLoad has to fill it before either preset runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting;
using LANBEREX.Accounting.Interface.DataTypes;
using System.ComponentModel;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.Utility;
using DevExpress.XtraEditors.Controls;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class ProfitLossStatementParameterView : ReportParameterView
    {

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Set in OnLoad and read by both range handlers. Its FinancialYearStart month decides
        /// where a FinancialYear preset begins.
        /// </summary>
        private AccountingConfig config { get; set; }

        public ProfitLossStatementParameterView()
        {
            InitializeComponent();
            // Binds the checkbox's Checked to the comparison panel's Enabled. Ticking the box
            // enables the second range and its budget picker, and unticking disables them. The
            // panel starts disabled in the designer, which matches the unchecked box.
            secondPeriodCheckEdit.DataBindings.Add("Checked",
                this.secondDateRangePanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        


        #region Exposed User Interface Events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Config is fetched before the range combos get their initial values, because the
            // FinancialYear branch of the range handlers dereferences it.
            config = this.AccountingService.GetAccountingConfig();
            var journals = this.AccountingService
                .FindJournals(JournalType.General)
                .Select(ja => this.EntityTranslatorService.Translate<Journal>(ja))
                .Select(jn => new FormattedJournal(jn))
                .ToList();
            var bankAccounts = this.AccountingService.FindAccountBudgetSetsByCriteria(new AccountBudgetSetCriteria());

            // A one-element array of nulls is concatenated in front, so the first cost-centre
            // entry is a null placeholder that UpdateLookUp later labels "[Unspecified]".
            var costCentres = new UICostCentre[1].Concat(
                        this.AccountingService.FindCostCentres(new CostCentreCriteria())
                            .Select(cc => new UICostCentre(cc)))
                .ToList();

            // The first row has a null DivisionID so that an "[Unspecified]" division can be
            // selected. Union also drops duplicate rows, and because Division is a struct,
            // duplicates are judged by equal field values.
            var divisions = new List<Division> { new Division { DivisionID = null, Name = "[Unspecified]" } }
                .Union(this.AccountingService.FindAccountingDivisions().Select(a => new Division {DivisionID = a.Division.DivisionID, Name = a.Division.DivisionName}))
                .ToList();
            UpdateLookUp(journals, costCentres, bankAccounts, divisions);


            var reportPeriodTypes = EnumUtils.ToBindingList<GLReportPeriodType, GLReportPeriodTypeInfo>();
            firstRangeComboBoxEdit.Properties.Items.Clear();
            // The first range offers every period type except YearToDate. In the second range,
            // YearToDate means the first range shifted back one year, so offering it here would
            // have nothing to refer to.
            firstRangeComboBoxEdit.Properties.Items.AddRange(reportPeriodTypes.Where(pl=>(GLReportPeriodType)pl.InternalValue != GLReportPeriodType.YearToDate).ToArray());
            // Defaults to MonthToDate, or to null if that type is missing from the list.
            firstRangeComboBoxEdit.EditValue = reportPeriodTypes.FirstOrDefault(ei => (GLReportPeriodType)ei.InternalValue == GLReportPeriodType.MonthToDate);
            
            secondRangeComboBoxEdit.Properties.Items.Clear();
            secondRangeComboBoxEdit.Properties.Items.AddRange(reportPeriodTypes.ToArray());
            // The comparison range defaults to FinancialYear and can also offer YearToDate.
            secondRangeComboBoxEdit.EditValue = reportPeriodTypes.FirstOrDefault(ei => (GLReportPeriodType)ei.InternalValue == GLReportPeriodType.FinancialYear);
        }

        /// <summary>
        /// Binds each picker to its list and chooses defaults: the first journal is checked, and
        /// all cost centres and all divisions are checked. Both budget pickers get the same default
        /// set.
        /// </summary>
        private void UpdateLookUp(IList<FormattedJournal> journals, IList<UICostCentre> costCentres, IList<AccountBudgetSet> budgetSets, List<Division> divisions)
        {
            formattedJournalBindingSource.DataSource = journals;
            // Makes the checked combo build its Items from the newly bound data source, so the
            // first journal can be checked on the next line.
            journalLookupEdit.Properties.GetItems();
            if (journalLookupEdit.Properties.Items.Count > 0)
            {
                journalLookupEdit.Properties.Items[0].CheckState= CheckState.Checked;
            }

            costCentreBindingSource.DataSource = costCentres;
            costCentreCheckedComboBoxEdit.CheckAll();
            if (costCentreCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                // Item 0 is the null placeholder from OnLoad. It has no Name of its own, so its
                // description is set here, and Refresh redraws the control to show it.
                costCentreCheckedComboBoxEdit.Properties.Items[0].Description = "[Unspecified]";
                costCentreCheckedComboBoxEdit.Refresh();
            }

            divisionBindingSource.DataSource = divisions;
            divisionCheckedComboBoxEdit.CheckAll();
            if (divisionCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                divisionCheckedComboBoxEdit.Properties.Items[0].Description = "[Unspecified]";
                divisionCheckedComboBoxEdit.Refresh();
            }

            budgetSetBindingSource.DataSource = budgetSets;
            // OrderByDescending on a bool puts sets with IsDefault true first. The result is the
            // flagged default if there is one, otherwise the first set. With no budget sets, both
            // pickers stay null and show "[Default]".
            var defaultBudgetSet = budgetSets.OrderByDescending(bs => bs.IsDefault).FirstOrDefault();
            if (defaultBudgetSet != null)
            {
                budgetSetLookUpEdit.EditValue =
                    comparisonBudgetLookUpEdit.EditValue = defaultBudgetSet.AccountBudgetSetID;
            }
        }



        /// <summary>
        /// Builds the report criteria from the current state of the controls. For example, if no
        /// cost centre is checked, every cost-centre value (including the null placeholder) is
        /// sent. If no division is checked, DivisionIDs is empty, and if no journal is checked,
        /// JournalIDs is empty.
        /// </summary>
        public ProfitLossStatementReportCriteria GetCriteria()
        {
            var criteria = new ProfitLossStatementReportCriteria
            {
                PeriodStart = firstMinDate.DateTime,
                PeriodEnd = firstMaxDate.DateTime,
                BudgetSetID = budgetSetLookUpEdit.EditValue as long?,
                JournalIDs = journalLookupEdit.Properties.Items.Cast<CheckedListBoxItem>()
                    .Where(i => i.CheckState == CheckState.Checked)
                    .Select(i => (long)i.Value)
                    .ToArray(),
                AccrualBasis = reportMethodComboBoxEdit.SelectedIndex == 0,
                HideZeroBalanceWithoutBudget = hideZeroBalanceCheckEdit.Checked,
                ShowOnlyCategories = showOnlyCategoriesCheckEdit.Checked,
                ShowToDepth = showToDepthComboBoxEdit.SelectedIndex,
                DataSet1PeriodType = (GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue,
                ExcludeClosingEntries = excludeClosingCheckEdit.Checked,
                GroupByAccountCode = groupByAccountCodeCheckEdit.Checked,
                CostCentreIDs = costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Any(i=>i.CheckState == CheckState.Checked) 
                    ? costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                    .Where(i => i.CheckState == CheckState.Checked)
                    .Select(i => (long?)i.Value)
                    .ToArray()
                    : costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Select(i => (long?)i.Value).ToArray(),
                DivisionIDs = divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                .Where(a => a.CheckState == CheckState.Checked)
                .Select(a => (long?)a.Value).ToArray()
            };
            // The comparison fields are set only when the comparison checkbox is ticked. Otherwise
            // they keep whatever the criteria type gives them by default.
            if (secondPeriodCheckEdit.Checked)
            {
                criteria.DataSet2PeriodType = (GLReportPeriodType)((GLReportPeriodTypeInfo)secondRangeComboBoxEdit.EditValue).InternalValue;
                criteria.ComparisonPeriodStart = secondMinDate.DateTime;
                criteria.ComparisonPeriodEnd = secondMaxDate.DateTime;
                criteria.ComparisonBudgetSetID = comparisonBudgetLookUpEdit.EditValue as long?;
            }
            return criteria;
        }



        #endregion

        /// <summary>
        /// Writes the date boxes for the chosen preset. The date-change handlers are detached
        /// first, because otherwise writing the dates here would fire them and they would
        /// immediately switch the combo to Custom. The Custom type matches no branch and leaves the
        /// dates as they are.
        /// </summary>
        private void firstRangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            this.firstMinDate.EditValueChanged -= this.firstDate_EditValueChanged;
            this.firstMaxDate.EditValueChanged -= this.firstDate_EditValueChanged;

            if ((GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.MonthToDate)
            {
                this.firstMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                this.firstMaxDate.DateTime = DateTime.Today;
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.LastMonth)
            {
                // Gives the whole previous month. If today is in March, the start is 1 February,
                // and the end is 1 March minus one day, which is the last day of February in
                // either a leap or a common year.
                this.firstMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
                this.firstMaxDate.DateTime = this.firstMinDate.DateTime.AddMonths(1).AddDays(-1);
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.FinancialYear)
            {
                // Finds the most recent start of the financial year. If the start month is 7 and
                // today is in month 3 of year Y, then 1 July of Y is still ahead, so the start is
                // 1 July of Y-1.
                var minDate = DateTime.Now < new DateTime(DateTime.Now.Year, config.FinancialYearStart.Month, 1) ? new DateTime(DateTime.Now.Year - 1, config.FinancialYearStart.Month, 1) : new DateTime(DateTime.Now.Year, config.FinancialYearStart.Month, 1);
                this.firstMinDate.DateTime = minDate;
                this.firstMaxDate.DateTime = DateTime.Today;
            }

            this.firstMinDate.EditValueChanged += this.firstDate_EditValueChanged;
            this.firstMaxDate.EditValueChanged += this.firstDate_EditValueChanged;
        }

        /// <summary>
        /// Works like the first-range handler, plus YearToDate, which takes its dates from the
        /// first range rather than from today.
        /// </summary>
        private void secondRangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            this.secondMinDate.EditValueChanged -= this.secondDate_EditValueChanged;
            this.secondMaxDate.EditValueChanged -= this.secondDate_EditValueChanged;

            if ((GLReportPeriodType)((GLReportPeriodTypeInfo)secondRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.MonthToDate)
            {
                this.secondMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                this.secondMaxDate.DateTime = DateTime.Today;
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)secondRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.YearToDate)
            {
                // Copies the first range back exactly one year. It uses whatever dates are in the
                // first range at that moment, even custom ones.
                this.secondMinDate.DateTime = this.firstMinDate.DateTime.AddYears(-1);
                this.secondMaxDate.DateTime = this.firstMaxDate.DateTime.AddYears(-1);
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)secondRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.LastMonth)
            {
                this.secondMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
                this.secondMaxDate.DateTime = this.secondMinDate.DateTime.AddMonths(1).AddDays(-1);
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)secondRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.FinancialYear)
            {
                var minDate = DateTime.Now < new DateTime(DateTime.Now.Year, this.config.FinancialYearStart.Month, 1) ? new DateTime(DateTime.Now.Year - 1, this.config.FinancialYearStart.Month, 1) : new DateTime(DateTime.Now.Year, this.config.FinancialYearStart.Month, 1);
                this.secondMinDate.DateTime = minDate;
                this.secondMaxDate.DateTime = DateTime.Today;
            }

            this.secondMinDate.EditValueChanged += this.secondDate_EditValueChanged;
            this.secondMaxDate.EditValueChanged += this.secondDate_EditValueChanged;
        }

        /// <summary>
        /// Any date change that is not made by a preset marks the range as Custom. Setting Custom
        /// fires the selection handler, but that handler changes no dates for Custom, so the two
        /// handlers do not loop.
        /// </summary>
        private void firstDate_EditValueChanged(object sender, EventArgs e)
        {
            this.firstRangeComboBoxEdit.EditValue = this.firstRangeComboBoxEdit.Properties.Items.Cast<GLReportPeriodTypeInfo>().Where(item => (GLReportPeriodType)item.InternalValue == GLReportPeriodType.Custom).FirstOrDefault();
        }

        private void secondDate_EditValueChanged(object sender, EventArgs e)
        {
            this.secondRangeComboBoxEdit.EditValue = this.secondRangeComboBoxEdit.Properties.Items.Cast<GLReportPeriodTypeInfo>().Where(item => (GLReportPeriodType)item.InternalValue == GLReportPeriodType.Custom).FirstOrDefault();
        }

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
        /// Designer layout. It wires the SelectedValueChanged handlers for both range combos and
        /// the EditValueChanged handlers for the four date boxes, and it binds the lookups to the
        /// binding sources that UpdateLookUp fills.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.firstRangeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.firstMinDate = new DevExpress.XtraEditors.DateEdit();
            this.firstMaxDate = new DevExpress.XtraEditors.DateEdit();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.reportMethodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.hideZeroBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.secondDateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.secondRangeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.secondMinDate = new DevExpress.XtraEditors.DateEdit();
            this.secondMaxDate = new DevExpress.XtraEditors.DateEdit();
            this.comparisonBudgetLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.budgetSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.secondPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.journalLookupEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.showOnlyCategoriesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.showToDepthComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.costCentreCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.excludeClosingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.budgetSetLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.groupByAccountCodeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hideZeroBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondDateRangePanelControl)).BeginInit();
            this.secondDateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondRangeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMaxDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMaxDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comparisonBudgetLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.budgetSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOnlyCategoriesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showToDepthComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.budgetSetLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupByAccountCodeCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.firstRangeComboBoxEdit);
            this.dateRangePanelControl.Controls.Add(this.firstMinDate);
            this.dateRangePanelControl.Controls.Add(this.firstMaxDate);
            this.dateRangePanelControl.Location = new System.Drawing.Point(162, 80);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new System.Drawing.Size(288, 20);
            this.dateRangePanelControl.TabIndex = 5;
            // 
            // firstRangeComboBoxEdit
            // 
            this.firstRangeComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            this.firstRangeComboBoxEdit.Name = "firstRangeComboBoxEdit";
            this.firstRangeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstRangeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.firstRangeComboBoxEdit.Size = new System.Drawing.Size(95, 20);
            this.firstRangeComboBoxEdit.TabIndex = 1;
            this.firstRangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.firstRangeComboBoxEdit_SelectedValueChanged);
            // 
            // firstMinDate
            // 
            this.firstMinDate.EditValue = null;
            this.firstMinDate.Location = new System.Drawing.Point(101, 0);
            this.firstMinDate.Name = "firstMinDate";
            this.firstMinDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstMinDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.firstMinDate.Size = new System.Drawing.Size(90, 20);
            this.firstMinDate.TabIndex = 1;
            this.firstMinDate.EditValueChanged += new System.EventHandler(this.firstDate_EditValueChanged);
            // 
            // firstMaxDate
            // 
            this.firstMaxDate.EditValue = null;
            this.firstMaxDate.Location = new System.Drawing.Point(200, 0);
            this.firstMaxDate.Name = "firstMaxDate";
            this.firstMaxDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstMaxDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.firstMaxDate.Size = new System.Drawing.Size(88, 20);
            this.firstMaxDate.TabIndex = 2;
            this.firstMaxDate.EditValueChanged += new System.EventHandler(this.firstDate_EditValueChanged);
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 83);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Date Range:";
            // 
            // reportMethodComboBoxEdit
            // 
            this.reportMethodComboBoxEdit.EditValue = "Accrual Basis";
            this.reportMethodComboBoxEdit.Location = new System.Drawing.Point(579, 6);
            this.reportMethodComboBoxEdit.Name = "reportMethodComboBoxEdit";
            this.reportMethodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reportMethodComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Accrual Basis",
            "Cash Basis"});
            this.reportMethodComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.reportMethodComboBoxEdit.Size = new System.Drawing.Size(161, 20);
            this.reportMethodComboBoxEdit.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(469, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(90, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Reporting Method:";
            // 
            // hideZeroBalanceCheckEdit
            // 
            this.hideZeroBalanceCheckEdit.Location = new System.Drawing.Point(761, 30);
            this.hideZeroBalanceCheckEdit.Name = "hideZeroBalanceCheckEdit";
            this.hideZeroBalanceCheckEdit.Properties.Caption = "Hide Zero-Balance Accounts without Budget";
            this.hideZeroBalanceCheckEdit.Size = new System.Drawing.Size(243, 19);
            this.hideZeroBalanceCheckEdit.TabIndex = 9;
            // 
            // secondDateRangePanelControl
            // 
            this.secondDateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.secondDateRangePanelControl.Controls.Add(this.secondRangeComboBoxEdit);
            this.secondDateRangePanelControl.Controls.Add(this.secondMinDate);
            this.secondDateRangePanelControl.Controls.Add(this.secondMaxDate);
            this.secondDateRangePanelControl.Controls.Add(this.comparisonBudgetLookUpEdit);
            this.secondDateRangePanelControl.Controls.Add(this.labelControl8);
            this.secondDateRangePanelControl.Enabled = false;
            this.secondDateRangePanelControl.Location = new System.Drawing.Point(162, 106);
            this.secondDateRangePanelControl.Name = "secondDateRangePanelControl";
            this.secondDateRangePanelControl.Size = new System.Drawing.Size(578, 20);
            this.secondDateRangePanelControl.TabIndex = 7;
            // 
            // secondRangeComboBoxEdit
            // 
            this.secondRangeComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            this.secondRangeComboBoxEdit.Name = "secondRangeComboBoxEdit";
            this.secondRangeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.secondRangeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.secondRangeComboBoxEdit.Size = new System.Drawing.Size(95, 20);
            this.secondRangeComboBoxEdit.TabIndex = 0;
            this.secondRangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.secondRangeComboBoxEdit_SelectedValueChanged);
            // 
            // secondMinDate
            // 
            this.secondMinDate.EditValue = null;
            this.secondMinDate.Location = new System.Drawing.Point(101, 0);
            this.secondMinDate.Name = "secondMinDate";
            this.secondMinDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.secondMinDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondMinDate.Size = new System.Drawing.Size(90, 20);
            this.secondMinDate.TabIndex = 1;
            this.secondMinDate.EditValueChanged += new System.EventHandler(this.secondDate_EditValueChanged);
            // 
            // secondMaxDate
            // 
            this.secondMaxDate.EditValue = null;
            this.secondMaxDate.Location = new System.Drawing.Point(200, 0);
            this.secondMaxDate.Name = "secondMaxDate";
            this.secondMaxDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.secondMaxDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondMaxDate.Size = new System.Drawing.Size(88, 20);
            this.secondMaxDate.TabIndex = 2;
            this.secondMaxDate.EditValueChanged += new System.EventHandler(this.secondDate_EditValueChanged);
            // 
            // comparisonBudgetLookUpEdit
            // 
            this.comparisonBudgetLookUpEdit.Location = new System.Drawing.Point(417, 0);
            this.comparisonBudgetLookUpEdit.Name = "comparisonBudgetLookUpEdit";
            this.comparisonBudgetLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.comparisonBudgetLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comparisonBudgetLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.comparisonBudgetLookUpEdit.Properties.DataSource = this.budgetSetBindingSource;
            this.comparisonBudgetLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.comparisonBudgetLookUpEdit.Properties.NullText = "[Default]";
            this.comparisonBudgetLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.comparisonBudgetLookUpEdit.Properties.ShowFooter = false;
            this.comparisonBudgetLookUpEdit.Properties.ShowHeader = false;
            this.comparisonBudgetLookUpEdit.Properties.ValueMember = "AccountBudgetSetID";
            this.comparisonBudgetLookUpEdit.Size = new System.Drawing.Size(161, 20);
            toolTipTitleItem1.Text = "Comparison Budget Set";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "There can be multiple sets of budgets, e.g. 2020, 2021, 2022. Press Ctrl+Delete to use the default budget set.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.comparisonBudgetLookUpEdit.SuperTip = superToolTip1;
            this.comparisonBudgetLookUpEdit.TabIndex = 4;
            // 
            // budgetSetBindingSource
            // 
            this.budgetSetBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.AccountBudgetSet);
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(307, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(80, 13);
            this.labelControl8.TabIndex = 3;
            this.labelControl8.Text = "with Budget Set:";
            // 
            // secondPeriodCheckEdit
            // 
            this.secondPeriodCheckEdit.Location = new System.Drawing.Point(9, 106);
            this.secondPeriodCheckEdit.Name = "secondPeriodCheckEdit";
            this.secondPeriodCheckEdit.Properties.Caption = "Comparison Date Range:";
            this.secondPeriodCheckEdit.Size = new System.Drawing.Size(147, 19);
            this.secondPeriodCheckEdit.TabIndex = 7;
            // 
            // journalLookupEdit
            // 
            this.journalLookupEdit.Location = new System.Drawing.Point(162, 6);
            this.journalLookupEdit.Name = "journalLookupEdit";
            this.journalLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookupEdit.Properties.DataSource = this.formattedJournalBindingSource;
            this.journalLookupEdit.Properties.DisplayMember = "JournalName";
            this.journalLookupEdit.Properties.ValueMember = "JournalID";
            this.journalLookupEdit.Size = new System.Drawing.Size(288, 20);
            this.journalLookupEdit.TabIndex = 0;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 9);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(39, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Journal:";
            // 
            // showOnlyCategoriesCheckEdit
            // 
            this.showOnlyCategoriesCheckEdit.Location = new System.Drawing.Point(761, 5);
            this.showOnlyCategoriesCheckEdit.Name = "showOnlyCategoriesCheckEdit";
            this.showOnlyCategoriesCheckEdit.Properties.Caption = "Show Category Summaries Only";
            this.showOnlyCategoriesCheckEdit.Size = new System.Drawing.Size(243, 19);
            this.showOnlyCategoriesCheckEdit.TabIndex = 8;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(469, 35);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(75, 13);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "Show to Depth:";
            // 
            // showToDepthComboBoxEdit
            // 
            this.showToDepthComboBoxEdit.EditValue = "All Categories and Accounts";
            this.showToDepthComboBoxEdit.Location = new System.Drawing.Point(579, 32);
            this.showToDepthComboBoxEdit.Name = "showToDepthComboBoxEdit";
            this.showToDepthComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.showToDepthComboBoxEdit.Properties.Items.AddRange(new object[] {
            "All Categories and Accounts",
            "Level 1 Categories",
            "Level 2 Categories",
            "Level 3 Categories",
            "Level 4 Categories",
            "Level 5 Categories"});
            this.showToDepthComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.showToDepthComboBoxEdit.Size = new System.Drawing.Size(161, 20);
            this.showToDepthComboBoxEdit.TabIndex = 4;
            // 
            // costCentreCheckedComboBoxEdit
            // 
            this.costCentreCheckedComboBoxEdit.EditValue = "";
            this.costCentreCheckedComboBoxEdit.Location = new System.Drawing.Point(162, 32);
            this.costCentreCheckedComboBoxEdit.Name = "costCentreCheckedComboBoxEdit";
            this.costCentreCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.costCentreCheckedComboBoxEdit.Properties.DataSource = this.costCentreBindingSource;
            this.costCentreCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.costCentreCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.costCentreCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.costCentreCheckedComboBoxEdit.Properties.ValueMember = "CostCenterID";
            this.costCentreCheckedComboBoxEdit.Size = new System.Drawing.Size(288, 20);
            this.costCentreCheckedComboBoxEdit.TabIndex = 1;
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            // 
            // divisionCheckedComboBoxEdit
            // 
            this.divisionCheckedComboBoxEdit.EditValue = "";
            this.divisionCheckedComboBoxEdit.Location = new System.Drawing.Point(162, 56);
            this.divisionCheckedComboBoxEdit.Name = "divisionCheckedComboBoxEdit";
            this.divisionCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionCheckedComboBoxEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.divisionCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.divisionCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.divisionCheckedComboBoxEdit.Properties.ValueMember = "DivisionID";
            this.divisionCheckedComboBoxEdit.Size = new System.Drawing.Size(288, 20);
            this.divisionCheckedComboBoxEdit.TabIndex = 2;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(11, 35);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(65, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "Cost Centre: ";
            // 
            // excludeClosingCheckEdit
            // 
            this.excludeClosingCheckEdit.EditValue = true;
            this.excludeClosingCheckEdit.Location = new System.Drawing.Point(761, 55);
            this.excludeClosingCheckEdit.Name = "excludeClosingCheckEdit";
            this.excludeClosingCheckEdit.Properties.Caption = "Exclude Closing Entries";
            this.excludeClosingCheckEdit.Size = new System.Drawing.Size(143, 19);
            toolTipTitleItem2.Text = "Exclude Closing Entries";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Disregard any transactions with type Closing Entry, so you can view the report without the effects of an end-of-year closing process.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.excludeClosingCheckEdit.SuperTip = superToolTip2;
            this.excludeClosingCheckEdit.TabIndex = 10;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(469, 83);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(80, 13);
            this.labelControl7.TabIndex = 12;
            this.labelControl7.Text = "with Budget Set:";
            // 
            // budgetSetLookUpEdit
            // 
            this.budgetSetLookUpEdit.Location = new System.Drawing.Point(579, 80);
            this.budgetSetLookUpEdit.Name = "budgetSetLookUpEdit";
            this.budgetSetLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.budgetSetLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.budgetSetLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.budgetSetLookUpEdit.Properties.DataSource = this.budgetSetBindingSource;
            this.budgetSetLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.budgetSetLookUpEdit.Properties.NullText = "[Default]";
            this.budgetSetLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.budgetSetLookUpEdit.Properties.ShowFooter = false;
            this.budgetSetLookUpEdit.Properties.ShowHeader = false;
            this.budgetSetLookUpEdit.Properties.ValueMember = "AccountBudgetSetID";
            this.budgetSetLookUpEdit.Size = new System.Drawing.Size(161, 20);
            toolTipTitleItem3.Text = "Budget Set";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "There can be multiple sets of budgets, e.g. 2020, 2021, 2022. Press Ctrl+Delete to use the default budget set.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.budgetSetLookUpEdit.SuperTip = superToolTip3;
            this.budgetSetLookUpEdit.TabIndex = 6;
            // 
            // groupByAccountCodeCheckEdit
            // 
            this.groupByAccountCodeCheckEdit.Location = new System.Drawing.Point(761, 80);
            this.groupByAccountCodeCheckEdit.Name = "groupByAccountCodeCheckEdit";
            this.groupByAccountCodeCheckEdit.Properties.Caption = "Group By Account Code";
            this.groupByAccountCodeCheckEdit.Size = new System.Drawing.Size(143, 19);
            toolTipTitleItem4.Text = "Group by Acocunt Code";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Merge accounts in different journals that have the same GL code.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.groupByAccountCodeCheckEdit.SuperTip = superToolTip4;
            this.groupByAccountCodeCheckEdit.TabIndex = 11;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(11, 59);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(43, 13);
            this.labelControl6.TabIndex = 4;
            this.labelControl6.Text = "Division: ";
            // 
            // ProfitLossStatementParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.divisionCheckedComboBoxEdit);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.costCentreCheckedComboBoxEdit);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.groupByAccountCodeCheckEdit);
            this.Controls.Add(this.excludeClosingCheckEdit);
            this.Controls.Add(this.journalLookupEdit);
            this.Controls.Add(this.secondPeriodCheckEdit);
            this.Controls.Add(this.secondDateRangePanelControl);
            this.Controls.Add(this.showOnlyCategoriesCheckEdit);
            this.Controls.Add(this.hideZeroBalanceCheckEdit);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.showToDepthComboBoxEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.reportMethodComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.dateRangePanelControl);
            this.Controls.Add(this.budgetSetLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(1054, 150);
            this.Name = "ProfitLossStatementParameterView";
            this.Size = new System.Drawing.Size(1054, 150);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hideZeroBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondDateRangePanelControl)).EndInit();
            this.secondDateRangePanelControl.ResumeLayout(false);
            this.secondDateRangePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondRangeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMaxDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondMaxDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comparisonBudgetLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.budgetSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOnlyCategoriesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showToDepthComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.budgetSetLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupByAccountCodeCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
        private DevExpress.XtraEditors.DateEdit firstMinDate;
        private DevExpress.XtraEditors.DateEdit firstMaxDate;
        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit reportMethodComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit hideZeroBalanceCheckEdit;
        private DevExpress.XtraEditors.PanelControl secondDateRangePanelControl;
        private DevExpress.XtraEditors.DateEdit secondMinDate;
        private DevExpress.XtraEditors.DateEdit secondMaxDate;
        private DevExpress.XtraEditors.CheckEdit secondPeriodCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit firstRangeComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit secondRangeComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit journalLookupEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit showOnlyCategoriesCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit showToDepthComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit costCentreCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit excludeClosingCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private System.Windows.Forms.BindingSource budgetSetBindingSource;
        private DevExpress.XtraEditors.LookUpEdit budgetSetLookUpEdit;
        private DevExpress.XtraEditors.LookUpEdit comparisonBudgetLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.CheckEdit groupByAccountCodeCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit divisionCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;

        /// <summary>
        /// Row type for the division picker, which reads DivisionID as the value and Name as the
        /// text. The ID is nullable so that the "[Unspecified]" row can carry null into
        /// DivisionIDs.
        /// </summary>
        public struct Division
        {
            public long? DivisionID { get; set; }
            public string Name { get; set; }
        }
    }
}
