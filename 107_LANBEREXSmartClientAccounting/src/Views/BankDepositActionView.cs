using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// A bank account's receipts not yet deposited (written from its presenter, for the bank
    /// deposit preparation): those ticked are deposited on a slip with a reference, date and memo,
    /// printed or not.
    /// </summary>
    [SmartPart]
    public class BankDepositActionView : BaseView, IBankDepositActionView
    {
        private BankDepositActionViewPresenter _presenter;
        private long journalId;
        private long accountId;
        /// <summary>
        /// Starts empty, so Deposit and GetSelectedJournalEntries find nothing before the first
        /// UpdateView instead of failing on null.
        /// </summary>
        private IList<SelectionJournalEntry> receipts = new List<SelectionJournalEntry>();
        private readonly DataGridView receiptsGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly TextBox referenceTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly DateTimePicker depositDatePicker = new DateTimePicker { Dock = DockStyle.Fill };
        private readonly TextBox memoTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Button depositButton = new Button { Text = "Deposit", AutoSize = true };
        private readonly Button printButton = new Button { Text = "Deposit && Print", AutoSize = true };

        public BankDepositActionView()
        {
            // The only editable column. Ticking it sets IsSelected on the bound receipt, and that
            // flag is what Deposit and GetSelectedJournalEntries filter on.
            receiptsGrid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsSelected", HeaderText = "Bank" });
            receiptsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EntryDate", HeaderText = "Date", ReadOnly = true });
            receiptsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "OtherEntityName", HeaderText = "From", ReadOnly = true });
            receiptsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Description", ReadOnly = true });
            receiptsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Debit", HeaderText = "Amount", ReadOnly = true });
            // Eight columns put the three label/input pairs and both buttons on a single row.
            var fields = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 8, Height = 30 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Reference", AutoSize = true }, referenceTextBox,
                new Label { Text = "Date", AutoSize = true }, depositDatePicker,
                new Label { Text = "Memo", AutoSize = true }, memoTextBox, depositButton, printButton
            });
            Controls.Add(receiptsGrid);
            Controls.Add(fields);
            depositButton.Click += (s, e) => Deposit(false);
            printButton.Click += (s, e) => Deposit(true);
        }

        [CreateNew]
        public BankDepositActionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its way back to this view, which it needs in order to call
                // UpdateView.
                _presenter.View = this;
            }
        }

        public async void LoadData(long journalId, long accountId)
        {
            // The IDs are stored before awaiting, so they are in place when the presenter's
            // results arrive and when the user deposits.
            this.journalId = journalId;
            this.accountId = accountId;
            await _presenter.LoadData(journalId, accountId);
        }

        public void UpdateView(IList<SelectionJournalEntry> receipts)
        {
            this.receipts = receipts;
            receiptsGrid.DataSource = receipts;
        }

        public IList<FormattedJournalEntry> GetSelectedJournalEntries()
        {
            return receipts.Where(r => r.IsSelected).Cast<FormattedJournalEntry>().ToList();
        }

        /// <summary>Deposits the ticked receipts on a slip; the slip is printed when asked.</summary>
        public void Deposit(bool print)
        {
            // Taken once as an array, so the same set goes to the presenter whichever branch runs.
            // With nothing ticked, the click does nothing.
            var selected = receipts.Where(r => r.IsSelected).ToArray();
            if (selected.Length == 0)
                return;
            // Both branches pass the picker's date with its time of day removed, along with the
            // reference and memo exactly as typed.
            if (print)
                _presenter.PrintAndCommit(journalId, accountId, referenceTextBox.Text, depositDatePicker.Value.Date, memoTextBox.Text, selected);
            else
                _presenter.Commit(journalId, accountId, referenceTextBox.Text, depositDatePicker.Value.Date, memoTextBox.Text, selected);
        }
    }
}
