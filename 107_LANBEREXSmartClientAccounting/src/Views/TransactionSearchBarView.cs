/*
 * Builds the filter criteria for a transaction search bar. Each filter row pairs a check box with
 * an editor, and most editors are enabled through a data binding to that box's Checked value.
 * OnLoad fills the transaction type, cost centre and division lists from the injected
 * AccountingService. OnSearchClick copies the ticked filters into the single shared
 * TransactionSearchCriteria and clears the unticked ones, then hands the event to the base view.
 * The SetContext methods preselect a journal or account first; matched mode makes every later
 * search ask for matched entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using LANBEREX.Accounting.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using System.ComponentModel;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSpellChecker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class TransactionSearchBarView : SearchBarView
    {
        #region Declarations

        /// <summary>
        /// One criteria object is reused for the whole life of the view, and SearchCriteria returns
        /// it. OnSearchClick rewrites its fields from the controls on each search.
        /// </summary>
        private TransactionSearchCriteria searchCriteria;

        /// <summary>
        /// Stays null until SetContext(FormattedJournal) runs; while set, every search is limited
        /// to this journal's ID.
        /// </summary>
        private FormattedJournal _contextJournal;

        /// <summary>
        /// Only SetContextForMatchedJournalEntries sets this, and no code resets it, so from then
        /// on every search sends IsMatched = true.
        /// </summary>
        private bool _matchedJournalEntryMode;
        #endregion

        #region Constructor
        public TransactionSearchBarView()
        {
            InitializeComponent();

            dateCriteriaPanel.DataBindings.Add("Enabled", dateCriteriaCheckBox, "Checked");

            // On the 15th of a month, lastMonth is the 15th of the previous month, and the pickers
            // show the 1st of that month. The initial criteria keep the 15th until the first
            // search copies the picker values over it.
            var lastMonth = DateTime.Today.AddMonths(-1);
            dateBound1Picker.DateTime = new DateTime(lastMonth.Year, lastMonth.Month, 1);
            dateBound2Picker.DateTime = DateTime.Today;

            enteredOnPanelControl.DataBindings.Add("Enabled", enteredPeriodCheckEdit, "Checked");
            enteredFromDateEdit.DateTime = new DateTime(lastMonth.Year, lastMonth.Month, 1);
            enteredToDateEdit.DateTime = DateTime.Today;

            amountCriteriaPanel.DataBindings.Add("Enabled", amountCriteriaCheckBox, "Checked");
            
            transactionTypeLookUpEdit.DataBindings.Add("Enabled", transactionTypeCriteriaCheckBox, "Checked");

            transactionIdCriteriaPanel.DataBindings.Add("Enabled", transactionIdCriteriaCheckBox, "Checked");

            accountListComboBox.DataBindings.Add("Enabled", accountCheckEdit, "Checked");

            paymentRefTextEdit.DataBindings.Add("Enabled", paymentRefCheckEdit, "Checked");
            descriptionTextEdit.DataBindings.Add("Enabled", descriptionCheckEdit, "Checked");
            otherPartyTextEdit.DataBindings.Add("Enabled", otherPartyCheckEdit, "Checked");

            searchCriteria = new TransactionSearchCriteria
                                 {
                                     EntryDateBound1 = lastMonth,
                                     EntryDateBound2 = DateTime.Today,
                                     EnteredPeriod = new Range<DateTime?>(lastMonth, DateTime.Today)
                                 };

            criteriaBindingSource.DataSource = searchCriteria;
        }
        #endregion

        /// <summary>
        /// The event args carry a new criteria object for this journal and account. OnSearchClick
        /// still refreshes the shared field from the controls before calling the base handler with
        /// these args.
        /// </summary>
        public void RefreshMatchedList(long journalId, long accountId)
        {
            OnSearchClick(
                new SearchEventArgs(
                    new TransactionSearchCriteria()
                    {
                        AccountID = accountId,
                        JournalID = journalId,
                        IsMatched = true
                    }));
        }

        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The type list binds TransactionTypeInfo items whose InternalValue becomes each
            // checked item's Value, which OnSearchClick casts back to TransactionType.
            var data = EnumUtils.ToBindingList<TransactionType, TransactionTypeInfo>();
            transactionTypeBindingSource.DataSource = data;

            // A leading null entry becomes the first list item; UpdateLookUp labels it
            // "[Unspecified]", and it yields a null ID in the CostCentres filter.
            IList<UICostCentre> costCentres =
                new UICostCentre[] { null }.Concat(
                    AccountingService.FindCostCentres(new CostCentreCriteria())
                        .Select(cc => new UICostCentre(cc))).ToList();
            var entityTranslator = WorkItem.Services.Get<IEntityTranslatorService>();

            // Union drops any division equal to an earlier one, comparing field by field, so
            // repeated ID-and-name pairs are listed once. The first entry has a null ID and stands
            // for no division.
            var divisions = new List<Division>
            {
                new Division {DivisionID = null, Name = "[Unspecified]"}
            }.Union(AccountingService.FindAccountingDivisions().Select(a => new Division
            {
                DivisionID = a.Division.DivisionID,
                Name = a.Division.DivisionName
            })).ToList();

            UpdateLookUp(costCentres, divisions);
        }
        #endregion

        #region Extra Eventhandling Functions
        
        /// <summary>
        /// Every cost centre and division starts out checked, so ticking either filter without
        /// changing the list selects all entries, including the unspecified one.
        /// </summary>
        private void UpdateLookUp(IList<UICostCentre> costCentres, List<Division> divisions)
        {
            //Set Cost Centres dataSource
            costCentreBindingSource.DataSource = costCentres;

            //Fixes problem when first refresh is done - CheckedChanged event was being raised when 
            //we do CheckAll yet list box was not finished from initializing itself 
            //causing a crash
            costCentreCheckedComboBoxEdit.CheckAll();

            //Repetitive Fix
            if (costCentreCheckedComboBoxEdit.Properties.Items.Count > 0)
            {
                // Item 0 is the null cost centre added in OnLoad, which has no Name of its own to
                // display.
                costCentreCheckedComboBoxEdit.Properties.Items[0].Description = "[Unspecified]";
                costCentreCheckedComboBoxEdit.Refresh();
            }

            //Set Divisions dataSource
            divisionBindingSource.DataSource = divisions;
            divisionCheckedComboBoxEdit.CheckAll();
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// The same instance that OnSearchClick fills, not a snapshot.
        /// </summary>
        public override SearchCriteria SearchCriteria
        {
            get { return searchCriteria; }
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            if (_contextJournal != null)
            {
                searchCriteria.JournalID = _contextJournal.JournalID;
            }
            // This and the other text filters send the raw editor text when ticked, empty text
            // included, and null when unticked.
            searchCriteria.OtherEntityName = otherPartyCheckEdit.Checked ? otherPartyTextEdit.Text : null;
            
            if (accountCheckEdit.Checked)
            {
                // With no account selected, EditValue is null and no account filter is applied.
                searchCriteria.AccountID = accountListComboBox.EditValue as long?;
            }
            else
            {
                searchCriteria.AccountID = null;
            }

            if (dateCriteriaCheckBox.Checked)
            {
                searchCriteria.EntryDateBound1 = dateBound1Picker.DateTime;
                searchCriteria.EntryDateBound2 = dateBound2Picker.DateTime;
            }
            else
            {
                searchCriteria.EntryDateBound1 = null;
                searchCriteria.EntryDateBound2 = null;
            }

            if (enteredPeriodCheckEdit.Checked)
            {
                searchCriteria.EnteredPeriod = new Range<DateTime?>(enteredFromDateEdit.DateTime,
                                                                                  enteredToDateEdit.DateTime);
            }
            else
            {
                searchCriteria.EnteredPeriod = null;
            }

            if (amountCriteriaCheckBox.Checked)
            {
                // For example, "$1,200.50" parses to 1200.50 under an en-US culture; text that
                // cannot be read leaves that bound null, and the other bound is still applied. The
                // minimum editor feeds AmountBound1 and the maximum feeds AmountBound2.
                decimal amount;
                // Both amounts are parsed with NumberStyles.Currency in the current culture, so a
                // currency symbol and group separators are accepted. If a bound fails to parse,
                // it is left unset.
                searchCriteria.AmountBound1 = null;
                searchCriteria.AmountBound2 = null;
                if (decimal.TryParse(minAmountTextEdit.Text, NumberStyles.Currency, null, out amount))
                {
                    searchCriteria.AmountBound1 = amount;
                }
                if (decimal.TryParse(maxAmountTextEdit.Text, NumberStyles.Currency, null, out amount))
                {
                    searchCriteria.AmountBound2 = amount;
                }
                // AbsoluteValue is only written while the amount filter is ticked, so it keeps its
                // last value otherwise.
                searchCriteria.AbsoluteValue = absoluteCheckEdit.Checked;
            }
            else
            {
                searchCriteria.AmountBound1 = null;
                searchCriteria.AmountBound2 = null;
            }

            searchCriteria.ShowReversals = showReversalCheckEdit.Checked;

            if (transactionTypeCriteriaCheckBox.Checked)
            {
                // Only fully checked items count; with the filter ticked but nothing checked, the
                // result is an empty array, not null.
                searchCriteria.TransactionTypes = transactionTypeLookUpEdit.Properties.GetItems().Cast<CheckedListBoxItem>().Where
                    (item => item.CheckState == CheckState.Checked)
                    .Select(item => (TransactionType)item.Value).ToArray();
            }
            else
            {
                searchCriteria.TransactionTypes = null;
            }

            searchCriteria.CostCentres = null;
            if (costCentreCheckEdit.Checked)
            {
                // Values come from CostCenterID, with null for the unspecified entry, so the array
                // can hold a null alongside real IDs.
                searchCriteria.CostCentres = costCentreCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(
                    a => a.CheckState == CheckState.Checked).Select(a => (long?)a.Value).ToArray();                
            }

            searchCriteria.Divisions = null;
            if (divisionCheckEdit.Checked)
            {
                searchCriteria.Divisions = divisionCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(
                    a => a.CheckState == CheckState.Checked).Select(a => (long?)a.Value).ToArray();
            }

            searchCriteria.ReferenceNumber = transactionIdCriteriaCheckBox.Checked ? referenceTextBox.Text : null;
            searchCriteria.PaymentReference = paymentRefCheckEdit.Checked ? paymentRefTextEdit.Text : null;
            searchCriteria.Description = descriptionCheckEdit.Checked ? descriptionTextEdit.Text : null;

            // A null here leaves matched status unfiltered; only matched mode forces true.
            searchCriteria.IsMatched = _matchedJournalEntryMode ? true : null;
            
            base.OnSearchClick(e);
        }

        #region Matched Journal Entry
        /// <summary>
        /// Also loads the journal's accounts into the account list and selects the first one's ID,
        /// or the default value when the journal has no accounts. The account filter itself is not
        /// ticked here.
        /// </summary>
        public void SetContext(FormattedJournal journal)
        {
            _contextJournal = journal;

            var accounts = AccountingService.FindAccounts(new AccountSearchCriteria() { JournalID = journal.JournalID });
            accountBindingSource.DataSource = accounts;
            accountListComboBox.EditValue = accounts.Select(ac => ac.AccountID).FirstOrDefault();
        }

        public void SetContextForMatchedJournalEntries(FormattedJournal journal, long? accountId)
        {
            _matchedJournalEntryMode = true;

            // For example, in any month M of year Y this gives the 1st of month M in year Y-1, so
            // the date filter covers about the past year up to now.
            var lastMonth = new DateTime((DateTime.Now.AddYears(-1)).Year, (DateTime.Now.AddYears(-1)).Month, 1);
            dateBound1Picker.DateTime = lastMonth;
            dateBound2Picker.DateTime = DateTime.Now;
            dateCriteriaCheckBox.Checked = true;
            
            // With no journal, only the date range and matched mode are applied, and no search
            // runs.
            if (journal == null)
            {
                return;
            }

            SetContext(journal);

            // The journal's accounts are queried again here. If accountId is not among them,
            // FirstOrDefault puts the default ID into the combo.
            var accounts = AccountingService.FindAccounts(new AccountSearchCriteria() { JournalID = journal.JournalID });
            if (accountId != null)
            {                
                accountListComboBox.EditValue = accounts.Where(a => a.AccountID == accountId).Select(ac => ac.AccountID).FirstOrDefault();
                accountCheckEdit.Checked = true;


                // The fresh object replaces the field, so earlier filter values held there are
                // dropped. OnSearchClick then refills it from the controls, taking JournalID from
                // the stored journal and IsMatched from matched mode.
                searchCriteria = new TransactionSearchCriteria
                {
                    AccountID = accountId,
                    JournalID = journal.JournalID,
                    IsMatched = true,
                    EntryDateBound1 = dateBound1Picker.DateTime,
                    EntryDateBound2 = dateBound2Picker.DateTime
                };

                OnSearchClick(new SearchEventArgs(searchCriteria));
            }             
        }
        #endregion

        /// <summary>
        /// Only ticks the account filter and selects the account; no search is started.
        /// </summary>
        public void SetContext(UIAccountCategoryInfo categoryAccount)
        {
            accountCheckEdit.Checked = true;
            accountListComboBox.EditValue = categoryAccount.AccountID;
        }
        #endregion 

        #region Services
        /// <summary>
        /// Injected by the CompositeUI container; OnLoad, SetContext and
        /// SetContextForMatchedJournalEntries call it without a null check, so it must be set
        /// before any of them runs.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get;
            set;
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Row type for the division list, where a null DivisionID marks the "[Unspecified]" entry
        /// added in OnLoad.
        /// </summary>
        public struct Division
        {
            public long? DivisionID { get; set; }
            public string Name { get; set; }
        }
        #endregion
    }
}
