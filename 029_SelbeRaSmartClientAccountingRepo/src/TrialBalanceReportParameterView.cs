/*
 * Builds the trial balance parameter panel and turns its selections into a
 * GeneralLedgerReportCriteria. OnLoad fetches journals, cost centres and divisions from the
 * injected AccountingService, hands them to UpdateLookups, and then sets the default dates and
 * grouping. ValidateChildren checks the selections, and GetCriteria then reads the checked items,
 * dates and grouping. The services must be injected before OnLoad runs, and GetCriteria depends on
 * OnLoad having set a grouping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Properties;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public partial class TrialBalanceReportParameterView : ReportParameterView
    {

        public TrialBalanceReportParameterView()
        {
            InitializeComponent();

        }

        protected override void OnLoad(EventArgs e)
        {
            var journals = AccountingService.FindJournals(null).Select(ja => EntityTranslatorService.Translate<Journal>(ja)).Select(j => new FormattedJournal(j)).ToList();

            // The one-element array puts a null entry first. UpdateLookups later labels that entry
            // "[Unspecified]" so that records with no cost centre can be selected.
            var costCentres = (new UICostCentre[1]).Concat(AccountingService.FindCostCentres(new CostCentreCriteria { }).Select(cc => new UICostCentre(cc))).ToList();

            // The first entry has a null DivisionID and stands for "no division". Division is a
            // struct, so Union compares entries by value and drops any entry whose ID and name
            // both repeat an earlier one.
            var divisions = (new Division[] { new Division { DivisionID = null, Name = "[Unspecified]" } }).Union(AccountingService.FindAccountingDivisions().Select(a => new Division { DivisionID = a.Division.DivisionID, Name = a.Division.DivisionName }).ToList()).ToList();

            UpdateLookups(journals, costCentres, divisions);

            endDateEdit.DateTime = DateTime.Today;
            // The default range runs from one month back to today. AddMonths clamps the day, so on
            // the 31st the start date falls on the last day of the previous, shorter month.
            startDateEdit.DateTime = DateTime.Today.AddMonths(-1);

            
            var groups = (EnumUtils.ToBindingList<GeneralLedgerReportGrouping, GeneralLedgerReportGroupingInfo>()).ToArray();

            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(groups);
            groupingComboBoxEdit.SelectedItem = groups.First();
            
        }


        public override bool ValidateChildren()
        {
            var result = base.ValidateChildren();
            // Errors from an earlier run are cleared so that only the problems found in this pass
            // are shown.
            ErrorProvider.ClearErrors();

            if (journalCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Count(i => i.CheckState == CheckState.Checked) == 0)
            {
                ErrorProvider.SetError(journalCheckedComboBoxEdit, Resources.Validation_NoJournalSelected);
                result = false;
            }
            if (startDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(startDateEdit, Resources.Validation_StartDateNotSpecified);
                result = false;
            }
            else
            {
                // An empty end editor reads as DateTime.MinValue, so the order check is skipped
                // and only the end-date error below is raised. For example, a start of today with
                // an end of yesterday flags the start date.
                if (endDateEdit.DateTime != DateTime.MinValue)
                {
                    if (startDateEdit.DateTime.Date > endDateEdit.DateTime.Date)
                    {
                        ErrorProvider.SetError(startDateEdit, Resources.Validation_StartDateMustBeEarlierThanEndDate);
                        result = false;
                    }
                }
            }
            if (endDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(endDateEdit, Resources.Validation_EndDateNotSpecified);
                result = false;
            }
            return result;
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Only checked items are collected; for cost centres and divisions the leading
        /// "[Unspecified]" entry is included when it is checked. The dates keep only their day
        /// part. The grouping cast throws if nothing is selected, so OnLoad must have run first.
        /// </summary>
        public GeneralLedgerReportCriteria GetCriteria()
        {
            var result = new GeneralLedgerReportCriteria
            {
                JournalIDs = journalCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => (long)i.Value).ToArray(),
                CostCentreIDs = costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => (long?)i.Value).ToArray(),
                DivisionIDs = divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(a => a.CheckState == CheckState.Checked).Select(a => (long?)a.Value).ToArray(),
                StartDate = startDateEdit.DateTime.Date,
                EndDate = endDateEdit.DateTime.Date,
                CostCentresNames = string.Join(", ", costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => i.Description)),
                DivisionsNames = string.Join(", ", divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(a => a.CheckState == CheckState.Checked).Select(a => a.Description)),
                Grouping = (GeneralLedgerReportGrouping)((GeneralLedgerReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem).InternalValue,
            };
            return result;
        }

        public void UpdateLookups(IList<FormattedJournal> journals, IList<UICostCentre> costCentres , List<Division> divisions)
        {

            formattedJournalBindingSource.DataSource = journals;
            // This call runs before the Items count is read, so the check below applies to items
            // built from the new journals.
            journalCheckedComboBoxEdit.Properties.GetItems();
            if (journalCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                // Only the first journal is pre-checked; ValidateChildren rejects a run that has
                // no journal checked.
                journalCheckedComboBoxEdit.Properties.Items[0].CheckState = CheckState.Checked;
            }

            costCentreBindingSource.DataSource = costCentres;
            // Every cost centre starts checked, the unspecified entry included, so by default no
            // cost centre is filtered out.
            costCentreCheckedComboBoxEdit.CheckAll();
            if (costCentreCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                // The leading entry is relabelled by position, which relies on the caller putting
                // the empty entry first, as OnLoad does.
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
        }
        public struct Division
        {
            public long? DivisionID { get; set; }
            public string Name { get; set; }
        }
    }
}
