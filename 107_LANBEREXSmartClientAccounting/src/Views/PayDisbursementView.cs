/*
 * Shows a supplier payment as a form over a journal entry and passes each step to a presenter
 * created with the view. The presenter setter points the presenter back at the view. CreatePayment
 * or ViewPayment has the presenter build or load the entry, and the presenter fills the fields,
 * grid and lists through UpdateView and UpdateLookUp. The chosen journal decides which cash
 * accounts can be picked. Save writes the typed reference, date and amount into the held entry and
 * commits it with the chosen division, journal and account and the supplier set by SetContextMode,
 * so both an entry and a supplier must be set before Save runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Pays a supplier's purchases from an office bank account (written from its callers: the office
    /// work item's pay purchases opens it, empty or with the purchases to pay, and sets its journal and
    /// bank account; its presenter fills the lookups, the payment and its lines).
    /// </summary>
    [SmartPart]
    public class PayDisbursementView : BaseView, IPayDisbursementView
    {
        private PayDisbursementPresenter _presenter;
        private FormattedJournalEntry _entry;
        private FormattedSupplier _supplier;
        /// <summary>
        /// The three lists are drop-down only, so a choice is always one of the bound items.
        /// DisplayMember names the property shown, and SetJournalAccount and Save cast the items
        /// back to FormattedAccountingDivision, FormattedJournal and Account.
        /// </summary>
        private readonly ComboBox divisionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "DivisionName", Dock = DockStyle.Top };
        private readonly ComboBox journalComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "JournalName", Dock = DockStyle.Top };
        private readonly ComboBox accountComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "AccountName", Dock = DockStyle.Top };
        private readonly TextBox referenceTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly DateTimePicker transactionDatePicker = new DateTimePicker { Dock = DockStyle.Top };
        private readonly TextBox amountTextBox = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// AutoGenerateColumns is off, so only the columns added in the constructor appear, each
        /// bound by name to a property of the allocation items given to UpdateView.
        /// </summary>
        private readonly DataGridView allocationsGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false };
        private readonly Button saveButton = new Button { Text = "Save", Dock = DockStyle.Bottom };

        public PayDisbursementView()
        {
            Width = 600;
            Height = 420;
            // The purchase column is read-only; only a line's description and amount can be typed.
            allocationsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DisbursementDisplayName", HeaderText = "Purchase", ReadOnly = true });
            allocationsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Description" });
            allocationsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EditAmount", HeaderText = "Amount" });
            // Docked controls are laid out from the last added to the first, so the Top controls
            // stack with the division list uppermost, the button takes the bottom edge, and the
            // grid, added first, fills what is left.
            foreach (Control control in new Control[] { allocationsGrid, amountTextBox, transactionDatePicker, referenceTextBox, accountComboBox, journalComboBox, divisionComboBox, saveButton })
                Controls.Add(control);
            // Picking a journal rebinds the account list to that journal's cash accounts; with no
            // journal selected the null-conditional chain yields null and the list is emptied.
            journalComboBox.SelectedIndexChanged += (s, e) =>
                accountComboBox.DataSource = (journalComboBox.SelectedItem as FormattedJournal)?.GetAccounts(AccountType.Cash).ToList();
            // The committed transaction that Save returns is dropped when the button is used.
            saveButton.Click += (s, e) => Save();
        }

        /// <summary>
        /// [CreateNew] has ObjectBuilder build a fresh presenter for this view and inject it here;
        /// the setter gives the presenter its view so it can call back into UpdateView and
        /// UpdateLookUp.
        /// </summary>
        [CreateNew]
        public PayDisbursementPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public FormattedJournalEntry CreatePayment()
        {
            // The entry is returned to the caller, but Save works only on the entry last passed to
            // UpdateView.
            return _presenter.CreateJournalEntry();
        }

        public FormattedJournalEntry ViewPayment(long journalEntryId)
        {
            return _presenter.LoadJournalEntry(journalEntryId);
        }

        public void UpdateView(FormattedJournalEntry entry)
        {
            // The entry is kept before the null check, so Save always works on the last entry
            // given; with no transaction the fields keep their old text.
            _entry = entry;
            if (entry.Transaction == null)
                return;
            referenceTextBox.Text = entry.Transaction.ReferenceNumber;
            transactionDatePicker.Value = entry.Transaction.TransactionDate;
            // ToString here and decimal.Parse in Save both use the current culture, so a shown
            // amount reads back as the same value.
            amountTextBox.Text = entry.Transaction.Amount.ToString();
        }

        public void UpdateView(IList<DisbursementAllocationTarget> allocations)
        {
            // The list is bound as given, so edits in the grid cells write straight into its
            // allocation targets.
            allocationsGrid.DataSource = allocations;
        }

        public void UpdateLookUp(IList<PaymentStatusTypeInfo> paymentStatusTypes)
        {
        }

        public void UpdateLookUp(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals)
        {
            // ToList gives each list its own copy to bind; binding the journals selects one, and
            // the handler set in the constructor then loads its cash accounts.
            divisionComboBox.DataSource = divisions.ToList();
            journalComboBox.DataSource = journals.ToList();
        }

        public void LoadPurchases(IList<FormattedDisbursementSet> disbursementSets)
        {
            _presenter.LoadPurchases(disbursementSets);
        }

        public void SetContextMode(FormattedSupplier supplier)
        {
            // Only stored; Save reads its SupplierID.
            _supplier = supplier;
        }

        /// <summary>
        /// The journal must be set before the account: selecting it rebinds accountComboBox to that
        /// journal's cash accounts, and the account is then looked up among those. For example,
        /// (null, 7, 12) leaves the division as it was, selects journal 7, then account 12 among
        /// journal 7's cash accounts; an id that is not found makes FirstOrDefault return null.
        /// </summary>
        public void SetJournalAccount(long? divisionId, long journalId, long? accountId)
        {
            if (divisionId.HasValue)
                divisionComboBox.SelectedItem = divisionComboBox.Items.Cast<FormattedAccountingDivision>().FirstOrDefault(dv => dv.DivisionID == divisionId);
            journalComboBox.SelectedItem = journalComboBox.Items.Cast<FormattedJournal>().FirstOrDefault(jn => jn.JournalID == journalId);
            if (accountId.HasValue)
                accountComboBox.SelectedItem = accountComboBox.Items.Cast<Account>().FirstOrDefault(ac => ac.AccountID == accountId);
        }

        /// <summary>Records the payment of the purchases shown, with the reference, date and amount entered.</summary>
        public FormattedTransaction Save()
        {
            // The typed values overwrite the held entry's transaction before the commit; only the
            // date part of the picker's value is kept.
            _entry.Transaction.ReferenceNumber = referenceTextBox.Text;
            _entry.Transaction.TransactionDate = transactionDatePicker.Value.Date;
            // Empty or non-numeric text makes decimal.Parse throw here, before Commit, so nothing
            // is saved.
            _entry.Transaction.Amount = decimal.Parse(amountTextBox.Text);
            // Each cast takes the selected item as it is; a list with nothing selected passes null
            // to Commit.
            var saved = _presenter.Commit((FormattedAccountingDivision)divisionComboBox.SelectedItem, (FormattedJournal)journalComboBox.SelectedItem,
                (Account)accountComboBox.SelectedItem, _supplier.SupplierID);
            _presenter.OnCloseView();
            return saved;
        }
    }
}
