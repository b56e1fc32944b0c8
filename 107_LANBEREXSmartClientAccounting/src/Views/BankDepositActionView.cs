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
    /// The undeposited receipts of a bank account, ticked to go on one deposit slip (written from its
    /// presenter and the bank deposit screen that hosts it).
    /// </summary>
    [SmartPart]
    public class BankDepositActionView : BaseView, IBankDepositActionView
    {
        private BankDepositActionViewPresenter _presenter;
        private IList<SelectionJournalEntry> receipts = new List<SelectionJournalEntry>();
        private long journalId, accountId;
        private readonly DataGridView receiptsGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly TextBox referenceTextBox = new TextBox { Dock = DockStyle.Bottom };
        private readonly DateTimePicker depositDatePicker = new DateTimePicker { Dock = DockStyle.Bottom };
        private readonly TextBox memoTextBox = new TextBox { Dock = DockStyle.Bottom };
        private readonly Button depositButton = new Button { Text = "Deposit", Dock = DockStyle.Bottom };

        public BankDepositActionView()
        {
            receiptsGrid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsSelected", HeaderText = "Deposit" });
            receiptsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Amount", HeaderText = "Amount", ReadOnly = true });
            foreach (Control control in new Control[] { receiptsGrid, referenceTextBox, depositDatePicker, memoTextBox, depositButton })
                Controls.Add(control);
            depositButton.Click += (s, e) => Deposit();
        }

        [CreateNew]
        public BankDepositActionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void LoadData(long journalId, long accountId)
        {
            this.journalId = journalId;
            this.accountId = accountId;
            _presenter.LoadData(journalId, accountId);
        }

        public void UpdateView(IList<SelectionJournalEntry> receipts)
        {
            this.receipts = receipts;
            receiptsGrid.DataSource = receipts;
        }

        public IList<FormattedJournalEntry> GetSelectedJournalEntries()
        {
            return receipts.Where(je => je.IsSelected).Cast<FormattedJournalEntry>().ToList();
        }

        /// <summary>Puts the ticked receipts on a deposit slip of the bank account.</summary>
        public FormattedDepositSlip Deposit()
        {
            return _presenter.Commit(journalId, accountId, referenceTextBox.Text, depositDatePicker.Value.Date, memoTextBox.Text,
                GetSelectedJournalEntries().Cast<SelectionJournalEntry>().ToArray());
        }
    }
}
