/*
 * Collects the journal, payment method, direction, date, amount and memo for one transfer between
 * a trust journal's bank account and its statutory deposit account. Choosing a journal looks up
 * its statutory deposit account and, if there is one, asks the presenter to load that journal. The
 * presenter answers through UpdateData with a date and both accounts' balances. Save parses the
 * amount, passes everything to Commit and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Moves money between a trust journal's bank account and its statutory deposit account (written
    /// from its callers: the trust work item's statutory transfer opens it, its presenter fills the
    /// journals and payment methods and shows both accounts' figures).
    /// </summary>
    [SmartPart]
    public class TrustStatutoryDepositView : BaseView, ITrustStatutoryDepositView
    {
        private TrustStatutoryDepositViewPresenter _presenter;
        private readonly ComboBox journalComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "JournalName", Dock = DockStyle.Top };
        private readonly ComboBox paymentMethodComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "PaymentMethodName", Dock = DockStyle.Top };
        private readonly CheckBox withdrawalCheckBox = new CheckBox { Text = "Withdrawal", Dock = DockStyle.Top };
        private readonly DateTimePicker entryDatePicker = new DateTimePicker { Dock = DockStyle.Top };
        private readonly TextBox amountTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox memoTextBox = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// Holds the statutory account's balance and the cash account's balance, one per line, as
        /// UpdateData writes them.
        /// </summary>
        private readonly System.Windows.Forms.Label balancesLabel = new System.Windows.Forms.Label { Dock = DockStyle.Top, Height = 40 };
        private readonly Button saveButton = new Button { Text = "Save", Dock = DockStyle.Bottom };

        public TrustStatutoryDepositView()
        {
            Width = 400;
            Height = 320;
            // Top docking works from the back of the array, so the form reads downward as journal,
            // payment method, Withdrawal, date, Amount label and box, Memo label and box,
            // balances, with Save at the bottom.
            foreach (Control control in new Control[] { balancesLabel, memoTextBox, new System.Windows.Forms.Label { Text = "Memo", Dock = DockStyle.Top }, amountTextBox, new System.Windows.Forms.Label { Text = "Amount", Dock = DockStyle.Top }, entryDatePicker, withdrawalCheckBox, paymentMethodComboBox, journalComboBox, saveButton })
                Controls.Add(control);
            journalComboBox.SelectedIndexChanged += (s, e) => LoadJournal();
            saveButton.Click += (s, e) => Save();
        }

        [CreateNew]
        public TrustStatutoryDepositViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        /// <summary>The statutory deposit account of the chosen journal, the other side of the transfer.</summary>
        public Account StatutoryAccount
        {
            // Null when no journal is selected or the journal has no statutory deposit account;
            // with several, the first is used.
            get { return (journalComboBox.SelectedItem as FormattedJournal)?.GetAccounts(AccountType.StatutoryDeposit).FirstOrDefault(); }
        }

        public void UpdateLookUp(IList<FormattedJournal> trustJournals, IList<PaymentMethod> paymentMethods)
        {
            paymentMethodComboBox.DataSource = paymentMethods.ToList();
            journalComboBox.DataSource = trustJournals.ToList();
        }

        public void UpdateData(FormattedTransaction transaction, FormattedAccountSummary statAccountSummary, FormattedAccountSummary cashAccountSummary)
        {
            entryDatePicker.Value = transaction.TransactionDate;
            balancesLabel.Text = statAccountSummary.AccountName + ": " + statAccountSummary.Balance
                + Environment.NewLine + cashAccountSummary.AccountName + ": " + cashAccountSummary.Balance;
        }

        private void LoadJournal()
        {
            // A journal without a statutory deposit account loads nothing, so the balances and
            // date keep their last values.
            if (StatutoryAccount != null)
                _presenter.LoadTrustJournal((FormattedJournal)journalComboBox.SelectedItem, StatutoryAccount);
        }

        public void Save()
        {
            var method = (PaymentMethod)paymentMethodComboBox.SelectedItem;
            // The check box alone sets the direction, and StatutoryAccount supplies the statutory
            // side; with no payment method selected, ID 0 is sent.
            _presenter.Commit(withdrawalCheckBox.Checked, (FormattedJournal)journalComboBox.SelectedItem, StatutoryAccount,
                entryDatePicker.Value.Date, decimal.Parse(amountTextBox.Text), memoTextBox.Text,
                new Payment { PaymentMethodID = method == null ? 0 : method.PaymentMethodID });
            _presenter.OnViewClose();
        }
    }
}
