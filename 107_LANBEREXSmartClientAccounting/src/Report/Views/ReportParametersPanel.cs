/*
 * Gives every report parameter view a two-column table of label and editor rows. The constructor
 * builds them in a fixed order: journal, bank account, From and To, then any rows the subclass
 * adds. On load, the panel fills the journal list from the accounting service and picks the first
 * journal. Where there is a bank account row, it lists that journal's cash accounts and refreshes
 * them whenever the journal changes. Subclasses read the choices through Journal, JournalID,
 * BankAccount and the two date editors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>
    /// The accounting reports' parameters in their plainest form: a labelled editor a line, the
    /// journal the report is of (its bank accounts, where the report asks for one) and the period.
    /// </summary>
    public class ReportParametersPanel : ReportParameterView
    {
        /// <summary>
        /// With two columns, each label and editor pair added in turn fills exactly one row, and
        /// AutoSize lets the table grow as rows are added.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        private readonly JournalType? journalType;
        private readonly LookUpEdit journalLookUpEdit;
        private readonly LookUpEdit accountLookUpEdit;
        protected readonly DateEdit FromDateEdit;
        protected readonly DateEdit ToDateEdit;

        /// <param name="journalType">the journals offered (all when null); none when the report takes no journal</param>
        protected ReportParametersPanel(bool journal, JournalType? journalType, bool bankAccount, bool period)
        {
            this.journalType = journalType;
            Controls.Add(table);
            MinimumSize = new System.Drawing.Size(300, 100);
            // The bank account row is created only together with a journal row, so bankAccount has
            // no effect when journal is false.
            if (journal)
            {
                journalLookUpEdit = AddRow("Journal", new LookUpEdit());
                journalLookUpEdit.Properties.DisplayMember = "JournalName";
                if (bankAccount)
                {
                    accountLookUpEdit = AddRow("Bank Account", new LookUpEdit());
                    accountLookUpEdit.Properties.DisplayMember = "AccountName";
                    // Reloading the accounts whenever the journal changes keeps the account list
                    // matched to the selected journal.
                    journalLookUpEdit.EditValueChanged += (s, e) => LoadBankAccounts();
                }
            }
            if (period)
            {
                FromDateEdit = AddRow("From", new DateEdit { DateTime = DateTime.Today.AddMonths(-1) });
                ToDateEdit = AddRow("To", new DateEdit { DateTime = DateTime.Today });
            }
        }

        /// <summary>
        /// Both services are set by the CompositeUI container after construction, which is why the
        /// service calls wait for OnLoad instead of running in the constructor.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>Adds a line: the label, then the editor.</summary>
        protected T AddRow<T>(string label, T editor) where T : Control
        {
            // The label goes in first so that it takes the left column and the editor the right
            // one; adding them the other way round would swap the columns.
            table.Controls.Add(new LabelControl { Text = label, AutoSize = true });
            editor.Dock = DockStyle.Fill;
            table.Controls.Add(editor);
            return editor;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Panels without a journal row never call the services.
            if (journalLookUpEdit == null)
                return;
            var journals = AccountingService.FindJournals(journalType)
                .Select(j => new FormattedJournal(EntityTranslatorService.Translate<Journal>(j))).ToList();
            journalLookUpEdit.Properties.DataSource = journals;
            // The first journal found becomes the selection, or there is none when the list is
            // empty.
            journalLookUpEdit.EditValue = journals.FirstOrDefault();
            if (accountLookUpEdit != null)
                LoadBankAccounts();
        }

        private void LoadBankAccounts()
        {
            var journal = Journal;
            // With no journal, the account list is left empty instead of being queried. Otherwise
            // only the journal's cash accounts are listed.
            var accounts = journal == null ? new List<Account>()
                : AccountingService.FindAccounts(new AccountSearchCriteria { JournalID = journal.JournalID, AccountTypes = new[] { AccountType.Cash } }).ToList();
            accountLookUpEdit.Properties.DataSource = accounts;
            accountLookUpEdit.EditValue = accounts.FirstOrDefault();
        }

        protected FormattedJournal Journal
        {
            // Any EditValue that isn't a FormattedJournal, including null, reads as no journal.
            get { return journalLookUpEdit == null ? null : journalLookUpEdit.EditValue as FormattedJournal; }
        }

        protected Account BankAccount
        {
            get { return accountLookUpEdit == null ? null : accountLookUpEdit.EditValue as Account; }
        }

        protected long JournalID
        {
            // A JournalID of 0 stands for no journal.
            get { return Journal == null ? 0 : Journal.JournalID; }
        }
    }
}
