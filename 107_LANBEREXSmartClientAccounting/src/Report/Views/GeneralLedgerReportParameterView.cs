/*
 * Collects the parameters for a general ledger report and turns them into a
 * GeneralLedgerReportCriteria. OnLoad fills the journal, cost centre, division and tax code lists
 * from AccountingService, then UpdateLookups sets the default checks. Checking journals rebuilds
 * the account search list, grouped by account code. Picking a row copies that row's per-journal
 * accounts into _selectedAccounts, which the list box shows and the remove button and Delete key
 * prune. ValidateChildren and GetCriteria both read the same control state, and the injected
 * services must be set before OnLoad runs.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using System.Linq;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Domain;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface;
using DevExpress.XtraEditors.Controls;


namespace LANBEREX.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class GeneralLedgerReportParameterView : ReportParameterView
    { 
        /// <summary>
        /// Set once in OnLoad and read by the journal handler to find each checked journal's
        /// accounts; the handler returns early while it is still null.
        /// </summary>
        IList<FormattedJournal> _journals;
        /// <summary>
        /// A BindingList, so adds and removes show in selectedListBoxControl through
        /// selectedBindingSource; entries are unique by AccountID because
        /// accountLookUpEdit_EditValueChanged checks before adding.
        /// </summary>
        IList<UIAccount> _selectedAccounts = new BindingList<UIAccount>();

        /// <summary>
        /// The Enabled bindings let the two check boxes switch their filter controls on and off
        /// without handler code.
        /// </summary>
        public GeneralLedgerReportParameterView()
        {
            InitializeComponent();
            accountLookUpEdit.DataBindings.Add("Enabled", accountCheckEdit, "Checked");
            selectedListBoxControl.DataBindings.Add("Enabled", accountCheckEdit, "Checked");
            removeAccountButton.DataBindings.Add("Enabled", accountCheckEdit, "Checked");
            taxCodeComboBoxEdit.DataBindings.Add("Enabled", taxCodeCheckEdit, "Checked");
        }

        protected override void OnLoad(EventArgs e)
        {
            // The default range runs from one month before today up to today.
            endDateEdit.DateTime = DateTime.Today;
            startDateEdit.DateTime = DateTime.Today.AddMonths(-1);

            _journals = AccountingService.FindJournals()
                .Select(ja => EntityTranslatorService.Translate<Journal>(ja))
                .Select(j => new FormattedJournal(j)).ToList();

            // new UICostCentre[1] adds a single null element ahead of the real cost centres; it
            // becomes item 0, which UpdateLookups relabels "[Unspecified]".
            var costCentres = new UICostCentre[1].Concat(
                AccountingService.FindCostCentres(new LANBEREX.Accounting.Interface.DataTypes.CostCentreCriteria())
                    .Select(cc => new UICostCentre(cc))).ToList();

            // Division is a struct, so Union compares by value and collapses any repeated ID/Name
            // pair into one entry, keeping the leading null-ID "[Unspecified]" entry first.
            var divisions = (new[] { new Division { DivisionID = null, Name = "[Unspecified]" } }).ToList()
                .Union(AccountingService.FindAccountingDivisions().Select(a => new Division {DivisionID = a.Division.DivisionID, Name = a.Division.DivisionName})).ToList();

            // Runs after _journals is set so the first-journal check made here can build the
            // account list.
            UpdateLookups(_journals, costCentres, divisions);
           
            selectedBindingSource.DataSource = _selectedAccounts;
            taxCodeBindingSource.DataSource =  AccountingService.FindTaxCodeDefinitions();

        }

        /// <summary>
        /// Errors are cleared after the base call, so only this method's messages stay visible,
        /// while isValid still carries the base result.
        /// </summary>
        public override bool ValidateChildren()
        {
            var isValid = base.ValidateChildren();
            ErrorProvider.ClearErrors();
            // At least one journal must be checked.
            if (journalCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Count(i => i.CheckState == CheckState.Checked) == 0)
            {
                ErrorProvider.SetError(journalCheckedComboBoxEdit, "Select a journal");
                isValid = false;
            }
            if (startDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(startDateEdit, "Specify a start date");
                isValid = false;
            }
            else if (endDateEdit.DateTime != DateTime.MinValue)
            {
                if (startDateEdit.DateTime.Date > endDateEdit.DateTime.Date)
                {
                    ErrorProvider.SetError(startDateEdit, "Start date must be earlier to end date");
                    isValid = false;
                }
            }

            // Checked separately from the start date, so both date errors can show at once.
            if (endDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(endDateEdit, "Specify an end date");
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// AccountIDs is null when the account filter is off and otherwise holds the selected IDs,
        /// which is an empty array when nothing is selected. Cost centre and division values are
        /// cast to long? so the null "[Unspecified]" entry passes through. Tax code values are
        /// unboxed as long before narrowing to short. IsCashBasis is true at index 1, "Cash Basis".
        /// The name fields join the checked descriptions, for example "Sales, Purchases".
        /// </summary>
        public GeneralLedgerReportCriteria GetCriteria()
        {
            long[] accounts = null;
            if (accountCheckEdit.Checked)
                accounts = _selectedAccounts.Select(fa => fa.AccountID).ToArray();

            return new GeneralLedgerReportCriteria
            {
                JournalIDs = journalCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(i => i.CheckState == CheckState.Checked).Select(i => (long)i.Value).ToArray(),
                CostCentreIDs = costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(i => i.CheckState == CheckState.Checked).Select(i => (long?)i.Value).ToArray(),
                DivisionIDs = divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(a => a.CheckState == CheckState.Checked).Select(a => (long?)a.Value).ToArray(),
                AccountIDs = accounts,
                StartDate = startDateEdit.DateTime,
                EndDate = endDateEdit.DateTime,
                ShowJournalEntries = checkEdit1.Checked,
                ShowAllAccounts = accountCheckEdit.Checked,
                IsCashBasis = reportMethodComboBoxEdit.SelectedIndex == 1,
                JournalName = String.Join(", ", journalCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(i => i.CheckState == CheckState.Checked).Select(i => i.Description)),
                CostCentresNames = String.Join(", ", costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(i => i.CheckState == CheckState.Checked).Select(i => i.Description)),
                DivisionsNames = String.Join(", ", divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(a => a.CheckState == CheckState.Checked).Select(a => a.Description)),
                TaxCodes = taxCodeCheckEdit.Checked ? taxCodeComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                  .Where(tc => tc.CheckState == CheckState.Checked).Select(tc => (short)(long)tc.Value).ToArray() : null
                ,
                ExcludeClosingEntriesAfter = excludeClosingCheckEdit.Checked ? new DateTime(1900, 1, 1) : null
            };
        }

        /// <summary>
        /// GetItems rebuilds the journal items from the new data source so item 0 exists before it
        /// is checked. The first journal is checked by default, and every cost centre and division
        /// is checked. Item 0 of each of those two lists is renamed "[Unspecified]", and Refresh
        /// redraws the editor text.
        /// </summary>
        public void UpdateLookups(IList<FormattedJournal> journals, IList<UICostCentre> costCentres, List<Division> divisions)
        {
            formattedJournalBindingSource.DataSource = journals;
            // to refresh properties items
            journalCheckedComboBoxEdit.Properties.GetItems();
            if (journalCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                journalCheckedComboBoxEdit.Properties.Items[0].CheckState = CheckState.Checked;
            }

            costCentreBindingSource.DataSource = costCentres;
            costCentreCheckedComboBoxEdit.CheckAll();
            if (costCentreCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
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

        /// <summary>
        /// The designer also attaches this handler to the cost centre editor. With no journals
        /// checked, or before load, it returns and leaves the previous account list in place.
        /// Accounts are grouped by code, so if journals X and Y both use code 1000, one lookup row
        /// holds two UIAccount entries.
        /// </summary>
        private void journalCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            var journals =
                journalCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>()
                    .Where(i => i.CheckState == CheckState.Checked)
                    .Select(i => (long) i.Value)
                    .ToArray();
            if (journals == null || _journals == null || journals.Length == 0) return;

            var accountList = new List<UIAccount>();

            _journals.Where(jn => journals.Contains(jn.JournalID)).ToList().ForEach(
                jn =>
                    {
                        accountList.AddRange(
                            jn.JournalAccounts.Select(
                                (ja => new UIAccount
                                           {
                                               AccountID = ja.AccountID,
                                               AccountCode = ja.Account.AccountCode,
                                               AccountName = ja.Account.AccountName,
                                               JournalName = jn.JournalName
                                           })));
                    });

            // A group's name is taken from its first account.
            var accounts = accountList.GroupBy(acc => new {acc.AccountCode})
                .Select(acc => new UIAccountGrouped
                                   {
                                       AccountCode = acc.Key.AccountCode,
                                       AccountName = acc.First().AccountName,
                                       Accounts = acc.ToList()
                                   });

            accountBindingSource.DataSource = accounts;
        }

        /// <summary>
        /// Value equality on this struct is what lets the Union in OnLoad merge repeats.
        /// </summary>
        public struct Division
        {
            public long? DivisionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// One account as seen through one journal. For example, journal "Sales", account "Cash"
        /// and code "1000" display as "Sales - Cash (1000)", or as "Sales - Cash" when there is no
        /// code.
        /// </summary>
        public class UIAccount
        {
            public long AccountID { get; set; }
            public string AccountName { get; set; }
            public string AccountCode { get; set; }
            public string JournalName { get; set; }

            public string DisplayName
            {
                get
                {
                    return JournalName + " - " + AccountName + (string.IsNullOrEmpty(AccountCode) ? "" : " (" + AccountCode + ")");
                }
            }
        }

        /// <summary>
        /// One row of the account search list; Accounts holds the per-journal entries that share
        /// its code.
        /// </summary>
        public class UIAccountGrouped
        {
            public List<UIAccount> Accounts;

            public long[] AccountIDs
            {
                get { return Accounts.Select(acc => acc.AccountID).ToArray(); }
            }

            public string AccountName { get; set; }
            public string AccountCode { get; set; }

            public string DisplayName
            {
                get
                {
                    return AccountName + (string.IsNullOrEmpty(AccountCode) ? "" : " (" + AccountCode + ")");
                }
            }
        }

        /// <summary>
        /// CompositeUI injects these; OnLoad calls AccountingService and EntityTranslatorService.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        private void taxCodeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds each of the row's accounts whose AccountID is not yet selected. Resetting EditValue
        /// to null brings back the prompt so the same row can be picked again. That reset re-enters
        /// this handler, which stops at the null check.
        /// </summary>
        private void accountLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var accounts = accountLookUpEdit.EditValue as UIAccountGrouped;
            if (accounts == null)
                return;
            foreach (var account in accounts.Accounts)
            {
                if(!_selectedAccounts.Any(fa => fa.AccountID == account.AccountID ))
                    _selectedAccounts.Add(account);
            }

            accountLookUpEdit.EditValue = null;
        }

        private void removeAccountButton_Click(object sender, EventArgs e)
        {
            deleteSelected();
        }

        private void selectedListBoxControl_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key does the same as the remove button.
            if (e.KeyCode == Keys.Delete)
                deleteSelected();
        }

        /// <summary>
        /// SelectedItems is copied to an array first because removing from the bound list changes
        /// the selection during iteration.
        /// </summary>
        private void deleteSelected()
        {
            foreach (var item in selectedListBoxControl.SelectedItems.Cast<UIAccount>().ToArray())
            {
                _selectedAccounts.Remove(item);
            }
        }
    }
}
