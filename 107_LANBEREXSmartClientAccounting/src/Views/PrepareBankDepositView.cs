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
    /// Prepares a bank deposit of a journal's bank account (written from its callers: the office and
    /// trust work items open it, the office one for a journal type; its presenter lists the journals).
    /// The chosen account's undeposited receipts and its past deposit slips are shown by the hosted
    /// deposit and history views.
    /// </summary>
    [SmartPart]
    public class PrepareBankDepositView : BaseView, IPrepareBankDepositView
    {
        private PrepareBankDepositPresenter _presenter;
        private BankDepositActionView actionView;
        private BankDepositHistoryView historyView;
        private readonly ComboBox journalComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "JournalName", Dock = DockStyle.Top };
        private readonly ComboBox accountComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "AccountName", Dock = DockStyle.Top };

        public PrepareBankDepositView()
        {
            Width = 700;
            Height = 500;
            journalComboBox.SelectedIndexChanged += (s, e) =>
                accountComboBox.DataSource = (journalComboBox.SelectedItem as FormattedJournal)?.GetAccounts(AccountType.Cash).ToList();
            accountComboBox.SelectedIndexChanged += (s, e) => LoadAccount();
        }

        [CreateNew]
        public PrepareBankDepositPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                var pages = new TabControl { Dock = DockStyle.Fill };
                actionView = _presenter.WorkItem.SmartParts.AddNew<BankDepositActionView>();
                historyView = _presenter.WorkItem.SmartParts.AddNew<BankDepositHistoryView>();
                foreach (var page in new[] { new TabPage("Deposit") { Controls = { actionView } }, new TabPage("History") { Controls = { historyView } } })
                    pages.TabPages.Add(page);
                actionView.Dock = historyView.Dock = DockStyle.Fill;
                Controls.Add(pages);
                Controls.Add(accountComboBox);
                Controls.Add(journalComboBox);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        public void SetContextMode(JournalType journalType)
        {
            _presenter.SetContextMode(journalType);
        }

        public void UpdateLookUp(IList<FormattedJournal> journals)
        {
            journalComboBox.DataSource = journals.ToList();
        }

        private void LoadAccount()
        {
            var account = accountComboBox.SelectedItem as Account;
            if (account == null)
                return;
            long journalId = ((FormattedJournal)journalComboBox.SelectedItem).JournalID;
            actionView.LoadData(journalId, account.AccountID);
            historyView.LoadData(journalId, account.AccountID);
        }
    }
}
