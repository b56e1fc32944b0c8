/*
 * Shows a journal and bank account picker with a side-by-side option, and records whether it was
 * confirmed. On load it fetches the journals from the accounting service and selects the first.
 * Each journal change refills the bank account list with that journal's cash accounts and selects
 * the first. The caller reads JournalId, AccountId, SideBySideReconciliation and Result once the
 * view closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Chooses whose unmatched bank transactions the bank transaction import loads (written from its
    /// caller, the import view, which shows it modal): a journal, its bank account, and whether to
    /// reconcile side by side; Result is OK once chosen.
    /// </summary>
    [SmartPart]
    public class UnmatchedBankTransactionSelectorView : BaseView
    {
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit accountLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly CheckEdit sideBySideCheckEdit = new CheckEdit { Text = "Side by side reconciliation", Dock = DockStyle.Fill };

        /// <summary>
        /// The CompositeUI builder injects both services; OnLoad uses them, so the view has to be
        /// built through a work item.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// 0 when no journal is selected; AccountId follows the same rule.
        /// </summary>
        public long JournalId => (journalLookUpEdit.EditValue as FormattedJournal)?.JournalID ?? 0;

        public long AccountId => (accountLookUpEdit.EditValue as Account)?.AccountID ?? 0;

        public bool? SideBySideReconciliation => sideBySideCheckEdit.Checked;

        /// <summary>
        /// Starts as Cancel, so a view closed without OK reports Cancel.
        /// </summary>
        public DialogResult Result { get; private set; } = DialogResult.Cancel;

        public UnmatchedBankTransactionSelectorView()
        {
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            accountLookUpEdit.Properties.DisplayMember = "AccountName";
            journalLookUpEdit.EditValueChanged += (s, e) =>
            {
                // With no journal the list is empty, so the account lookup is cleared and
                // AccountId falls to 0.
                var accounts = (journalLookUpEdit.EditValue as FormattedJournal)?.GetAccounts(AccountType.Cash) ?? new List<Account>();
                accountLookUpEdit.Properties.DataSource = accounts;
                accountLookUpEdit.EditValue = accounts.FirstOrDefault();
            };
            var okButton = new SimpleButton { Text = "OK" };
            var cancelButton = new SimpleButton { Text = "Cancel" };
            okButton.Click += (s, e) => Close(DialogResult.OK);
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Journal", AutoSize = true }, journalLookUpEdit,
                new Label { Text = "Bank account", AutoSize = true }, accountLookUpEdit,
                new Label(), sideBySideCheckEdit, okButton, cancelButton
            });
            Controls.Add(fields);
            Height = 130;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            // Each service journal is translated to a Journal and wrapped in a FormattedJournal
            // for display.
            var journals = AccountingService.FindJournals(null).Select(jn => new FormattedJournal(EntityTranslatorService.Translate<Journal>(jn))).ToList();
            journalLookUpEdit.Properties.DataSource = journals;
            // Selecting the first journal fires EditValueChanged, which fills the account list for
            // it.
            journalLookUpEdit.EditValue = journals.FirstOrDefault();
        }

        private void Close(DialogResult result)
        {
            // Result is set before CloseView, so it is already in place when the caller reads it.
            Result = result;
            CloseView();
        }
    }
}
