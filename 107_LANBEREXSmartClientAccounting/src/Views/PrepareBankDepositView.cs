/*
 * Lets the user pick a journal and then one of its cash accounts, and shows that account's
 * receipts in a BankDepositActionView placed beneath the choices. The presenter setter creates the
 * action view in the presenter's work item, and OnLoad then tells the presenter the view is ready
 * so it can fill the journals through UpdateLookUp. Choices cascade: a journal change lists that
 * journal's cash accounts and selects the first, and an account change loads the receipts for that
 * journal and account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Prepares a bank deposit (written from its caller, the office work item controller): the
    /// journals of the type asked for, a journal's bank account, and below them the account's
    /// receipts to bank (BankDepositActionView).
    /// </summary>
    [SmartPart]
    public class PrepareBankDepositView : BaseView, IPrepareBankDepositView
    {
        private PrepareBankDepositPresenter _presenter;
        private BankDepositActionView actionView;
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit accountLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };

        public PrepareBankDepositView()
        {
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            accountLookUpEdit.Properties.DisplayMember = "AccountName";
            // A new journal rebuilds the account list, and that change of account then triggers
            // ShowReceipts in turn.
            journalLookUpEdit.EditValueChanged += (s, e) => ShowAccounts(journalLookUpEdit.EditValue as FormattedJournal);
            accountLookUpEdit.EditValueChanged += (s, e) => ShowReceipts();
            // Four columns keep each caption beside its editor on one row.
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Height = 30 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Journal", AutoSize = true }, journalLookUpEdit,
                new Label { Text = "Bank account", AutoSize = true }, accountLookUpEdit
            });
            Controls.Add(fields);
        }

        [CreateNew]
        public PrepareBankDepositPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // The action view is created through the work item so that its dependencies are
                // injected; BringToFront puts it first in z-order, so it is docked last and fills
                // the space below the top panel.
                actionView = _presenter.WorkItem.SmartParts.AddNew<BankDepositActionView>();
                actionView.Dock = DockStyle.Fill;
                Controls.Add(actionView);
                actionView.BringToFront();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The DesignMode check keeps the designer from calling the presenter.
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        /// <summary>The journals of this type are listed when the view is ready.</summary>
        public void SetContextMode(JournalType journalType)
        {
            // Forwarded to the presenter, which keeps the type for when the view is ready.
            _presenter.SetContextMode(journalType);
        }

        /// <summary>The journals to choose from; the first is chosen when none is yet.</summary>
        public void UpdateLookUp(IList<FormattedJournal> journals)
        {
            journalLookUpEdit.Properties.DataSource = journals;
            // A journal already chosen is kept when the list is refreshed; the first one is picked
            // only when none is chosen, and an empty list leaves the editor as it is.
            if (!(journalLookUpEdit.EditValue is FormattedJournal) && journals.Count > 0)
                journalLookUpEdit.EditValue = journals[0];
        }

        private void ShowAccounts(FormattedJournal journal)
        {
            // A null journal gives an empty list, so the editor's value becomes null instead of
            // staying on an account of the journal chosen before.
            var accounts = journal == null ? new List<Account>() : journal.GetAccounts(AccountType.Cash);
            accountLookUpEdit.Properties.DataSource = accounts;
            accountLookUpEdit.EditValue = accounts.FirstOrDefault();
        }

        private void ShowReceipts()
        {
            // Receipts load only when both a journal and an account are chosen; otherwise the
            // action view keeps what it last showed.
            if (journalLookUpEdit.EditValue is FormattedJournal journal && accountLookUpEdit.EditValue is Account account)
                actionView.LoadData(journal.JournalID, account.AccountID);
        }
    }
}
