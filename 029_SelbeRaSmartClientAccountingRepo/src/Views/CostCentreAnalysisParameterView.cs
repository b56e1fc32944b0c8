/*
 * Reads accounting configuration and lookup lists from the accounting service when loaded, binds
 * journals and cost centres to checked combo editors, and offers period types for the date range.
 * The period combo and the two date editors steer each other: picking a period fills in the dates,
 * and editing a date by hand switches the combo to the Custom entry. GetCriteria then reads the
 * current control state back into a CostCentreAnalysisReportCriteria. Because setting the initial
 * period fires the period handler, the configuration must already be loaded by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class CostCentreAnalysisParameterView : ReportParameterView
    {
        #region Constructor

        public CostCentreAnalysisParameterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: config is read first because assigning the period combo's EditValue at
        /// the end fires firstRangeComboBoxEdit_SelectedValueChanged, whose year-to-date branch
        /// reads config.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // read Accounting config
            config = AccountingService.GetAccountingConfig();

            var formattedJournals = AccountingService.FindJournals(JournalType.General).Select(ja => EntityTranslatorService.Translate<Journal>(ja)).Select(jn => new FormattedJournal(jn)).ToList();
            // A leading null entry stands for "no cost centre"; UpdateLookUp labels it
            // "[Unspecified]" and GetCriteria reads values as long? so that a null ID can be sent.
            var costCentres = new UICostCentre[] { null }.Concat(
                               from cc in AccountingService.FindCostCentres(new CostCentreCriteria())
                               select new UICostCentre(cc)).ToList();
            // Division is a struct, so Union compares entries by value and collapses divisions
            // that repeat with the same ID and name; the "[Unspecified]" entry with a null ID
            // always comes first.
            var divisions = new List<Division>{ new Division{ DivisionID = null, Name = "[Unspecified]" } }.Union((
                from a in AccountingService.FindAccountingDivisions()
                select new Division()
                       {
                           DivisionID = a.Division.DivisionID,
                           Name = a.Division.DivisionName
                       })).ToList();
            UpdateLookUp(formattedJournals, costCentres, divisions);

            var periodTypes = EnumUtils.ToBindingList<GLReportPeriodType, GLReportPeriodTypeInfo>();
            // combo box options
            firstRangeComboBoxEdit.Properties.Items.Clear();
            // AllDates is left out of the choices, while MonthToDate is chosen as the starting
            // period and fills the dates through the change handler.
            var comboBoxOptions = periodTypes.Where(pl => (GLReportPeriodType)pl.InternalValue != GLReportPeriodType.AllDates).ToArray();
            firstRangeComboBoxEdit.Properties.Items.AddRange(comboBoxOptions);
            firstRangeComboBoxEdit.EditValue = periodTypes.FirstOrDefault(ei => (GLReportPeriodType)ei.InternalValue == GLReportPeriodType.MonthToDate);
        }
        /// <summary>
        /// GetItems builds the checked items from the newly bound journals so the first one can be
        /// checked; only that journal starts checked, while every cost centre, including the null
        /// placeholder, starts checked.
        /// </summary>
        private void UpdateLookUp(IList<FormattedJournal> journals, IList<UICostCentre> costCentres, List<Division> divisions)
        {
            formattedJournalBindingSource.DataSource = journals;
            journalLookupEdit.Properties.GetItems();
            if (journalLookupEdit.Properties.Items.Count > 0)
            {
                journalLookupEdit.Properties.Items[0].CheckState = CheckState.Checked;
            }
            costCentreBindingSource.DataSource = costCentres;
            costCentreCheckedComboBoxEdit.CheckAll();
            if (costCentreCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                costCentreCheckedComboBoxEdit.Properties.Items[0].Description = "[Unspecified]";
                costCentreCheckedComboBoxEdit.Refresh();
            }
        }

        #endregion

        #region Private Property

        private AccountingConfig config { get; set; }

        #endregion

        #region Service Dependencies

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        #endregion

        #region Public Method

        /// <summary>
        /// AccrualBasis is true only for index 0 ("Accrual Basis"); ShowToDepth is the raw combo
        /// index, so 0 means all categories and 1 to 5 mean that category level. Only checked
        /// journal and cost centre items are collected, and the period combo must hold a
        /// GLReportPeriodTypeInfo for the cast to succeed.
        /// </summary>
        public CostCentreAnalysisReportCriteria GetCriteria()
        {
            var criteria = new CostCentreAnalysisReportCriteria();
            criteria.PeriodStart = firstMinDate.DateTime;
            criteria.PeriodEnd = firstMaxDate.DateTime;
            criteria.JournalIDs = (from item in journalLookupEdit.Properties.Items.Cast<CheckedListBoxItem>()
                                   where item.CheckState == CheckState.Checked
                                   select (long)item.Value).ToArray();
            criteria.AccrualBasis = reportMethodComboBoxEdit.SelectedIndex == 0;
            criteria.HideZeroBalanceWithoutBudget = hideZeroBalanceCheckEdit.Checked;
            criteria.ShowToDepth = comboBoxEdit1.SelectedIndex;
            criteria.DataSet1PeriodType = (GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue;
            criteria.CostCentreIDs = (from item in costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                                      where item.CheckState == CheckState.Checked
                                      select (long?)item.Value).ToArray();
            return criteria;
        }

        #endregion

        #region Private Events

        /// <summary>
        /// The date handlers are detached while the dates are filled in, so these programmatic
        /// changes do not switch the combo to Custom; they are attached again at the end. Period
        /// types other than the three below leave the dates as they are.
        /// </summary>
        private void firstRangeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            // depend on period type to auto fill-in period start/end date
            firstMinDate.EditValueChanged -= firstDate_EditValueChanged;
            firstMaxDate.EditValueChanged -= firstDate_EditValueChanged;
            if ((GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.MonthToDate)
            {
                firstMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
                firstMaxDate.DateTime = DateTime.Today;
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.LastMonth)
            {
                // Start of the previous month through the day before this month begins: for any
                // day in March, this gives 1 February through the last day of February.
                firstMinDate.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local).AddMonths(-1);
                firstMaxDate.DateTime = firstMinDate.DateTime.AddMonths(1).AddDays(-1); ;
            }
            else if ((GLReportPeriodType)((GLReportPeriodTypeInfo)firstRangeComboBoxEdit.EditValue).InternalValue == GLReportPeriodType.YearToDate)
            {
                // Takes the financial year's start month on day 1: with a start month of July and
                // the current date in March, July 1 of this year is still ahead, so the previous
                // year's July 1 is used.
                DateTime curFrom = DateTime.Now >= new DateTime(DateTime.Now.Year, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Local) ?
                    new DateTime(DateTime.Now.Year, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Local) :
                    new DateTime(DateTime.Now.Year - 1, config.FinancialYearStart.Month, 1, 0, 0, 0, DateTimeKind.Local)
                    ;
                firstMinDate.DateTime = curFrom;
                firstMaxDate.DateTime = DateTime.Today;
            }
            firstMinDate.EditValueChanged += firstDate_EditValueChanged;
            firstMaxDate.EditValueChanged += firstDate_EditValueChanged;
        }

        private void firstDate_EditValueChanged(object sender, EventArgs e)
        {
            // Any hand edit of either date selects the Custom entry; no branch of the period
            // handler matches Custom, so the dates that were typed are kept.
            firstRangeComboBoxEdit.EditValue = firstRangeComboBoxEdit.Properties.Items.Cast<GLReportPeriodTypeInfo>().
                Where(item => (GLReportPeriodType)item.InternalValue == GLReportPeriodType.Custom).FirstOrDefault();
        }
        #endregion

        /// <summary>
        /// A value type, so Union in OnLoad treats two divisions with the same ID and name as
        /// equal.
        /// </summary>
        public struct Division
        {
            public long? DivisionID { get; set; }

            public string Name { get; set; }
        }
    }
}
