/*
 * Four grids are fed by separate binding sources. Choosing a journal asks the presenter to load
 * it. The presenter answers through the second UpdateData with that journal's account nodes, its
 * role mapping and its seven number sequences. The type and category columns translate stored
 * values through the lists UpdateLookUp keeps, so until it has been called those cells show raw
 * types and empty categories. A sequence edit is reported to the presenter row by row. A role
 * assignment is written onto the mapping object the presenter supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Manage Journals (written from its callers: the module's ManageJournals action opens it, its
    /// presenter fills it). The journals are listed on the left; the chosen one's accounts and
    /// categories, its account roles with the account each is mapped to, and its number sequences
    /// are shown beside them. A role takes the chosen account (a category clears it); the buttons
    /// hand the rest to the presenter, Save commits every journal opened once all are valid.
    /// </summary>
    [SmartPart]
    public class JournalConfigView : UserControl, IJournalConfigView
    {
        /// <summary>
        /// These are the sequence grid's row headers, in the same order as the list UpdateData
        /// builds. Reordering one without the other mislabels the rows.
        /// </summary>
        private static readonly string[] SequenceNames = { "Receipt", "Payment", "Ledger Transfer", "Transaction", "Deposit", "Controlled Money Receipt", "Controlled Money Payment" };

        private JournalConfigViewPresenter _presenter;
        /// <summary>
        /// Empty lists let cell formatting and ValidateConfig run before any data arrives. With no
        /// journals, ValidateConfig returns true.
        /// </summary>
        private IList<FormattedJournal> _journals = new List<FormattedJournal>();
        private IList<JournalTypeInfo> _journalTypes = new List<JournalTypeInfo>();
        private IList<AccountCategory> _accountCategories = new List<AccountCategory>();
        private readonly BindingSource journalsBindingSource = new BindingSource();
        private readonly BindingSource accountsBindingSource = new BindingSource();
        private readonly BindingSource mappingBindingSource = new BindingSource();
        private readonly BindingSource sequencesBindingSource = new BindingSource();
        private readonly DataGridView journalsGrid = NewGrid(DockStyle.Left);
        private readonly DataGridView accountsGrid = NewGrid(DockStyle.Fill);
        private readonly DataGridView mappingGrid = NewGrid(DockStyle.Right);
        private readonly DataGridView sequencesGrid = NewGrid(DockStyle.Bottom);
        private readonly FlowLayoutPanel buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };

        public JournalConfigView()
        {
            journalsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "JournalName", HeaderText = "Journal" });
            journalsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "JournalType", HeaderText = "Type" });
            accountsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Account / Category" });
            accountsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "AccountCode", HeaderText = "Code" });
            accountsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ParentCategoryID", HeaderText = "Category" });
            mappingGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "AccountTypeName", HeaderText = "Role" });
            mappingGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "AssignedAccount", HeaderText = "Account" });
            sequencesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Format", HeaderText = "Format" });
            sequencesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Value", HeaderText = "Last Number" });
            sequencesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NextNumberExample", HeaderText = "Next", ReadOnly = true });
            // NewGrid makes every grid read-only, so the sequence grid is opened again for editing
            // here. Its Next column stays read-only.
            sequencesGrid.ReadOnly = false;
            journalsGrid.DataSource = journalsBindingSource;
            accountsGrid.DataSource = accountsBindingSource;
            mappingGrid.DataSource = mappingBindingSource;
            sequencesGrid.DataSource = sequencesBindingSource;
            journalsGrid.CellFormatting += (s, e) =>
            {
                // Column 1 holds the journal type as a short and is shown by its display name. A
                // type with no matching JournalTypeInfo, for example 7 when only 0 to 3 are
                // listed, keeps showing the number.
                if (e.ColumnIndex == 1 && e.Value is short type)
                    e.Value = _journalTypes.Where(t => t.Value == type).Select(t => t.DisplayName).FirstOrDefault() ?? e.Value;
            };
            accountsGrid.CellFormatting += (s, e) =>
            {
                // Column 2 holds the parent category id. When no category matches, or the id is
                // null, the cell shows nothing.
                if (e.ColumnIndex == 2)
                    e.Value = _accountCategories.Where(c => c.AccountCategoryID == e.Value as long?).Select(c => c.CategoryName).FirstOrDefault();
            };
            mappingGrid.CellFormatting += (s, e) =>
            {
                // The Account cell shows the assigned account's name, or nothing when no account
                // is assigned to the role.
                if (e.ColumnIndex == 1)
                    e.Value = (e.Value as FormattedJournalAccount)?.Account?.AccountName;
            };
            sequencesGrid.DataBindingComplete += (s, e) =>
            {
                // Headers are set again after every rebind, because a new data source rebuilds the
                // rows. The loop stops at whichever runs out first, rows or names.
                for (var i = 0; i < sequencesGrid.Rows.Count && i < SequenceNames.Length; i++)
                    sequencesGrid.Rows[i].HeaderCell.Value = SequenceNames[i];
            };
            // CellEndEdit fires whenever a cell leaves edit mode, changed or not, so the presenter
            // can receive the same sequence more than once for the current journal.
            sequencesGrid.CellEndEdit += (s, e) => _presenter.AddToChangedNumberSequences(CurrentJournal, (FormattedNumberSequence)sequencesGrid.Rows[e.RowIndex].DataBoundItem);
            // This also fires when the journal list is replaced, so the first journal loads
            // without a click. The null check covers an empty list.
            journalsBindingSource.CurrentChanged += (s, e) =>
            {
                if (CurrentJournal != null)
                    _presenter.LoadJournal(CurrentJournal);
            };

            AddButton("Add Journal", () =>
            {
                // A null journal leaves the selection alone. Otherwise moving Position to the new
                // journal raises CurrentChanged, and that loads it.
                var journal = _presenter.AddJournal();
                if (journal != null)
                    journalsBindingSource.Position = journalsBindingSource.IndexOf(journal);
            });
            AddButton("Remove Journal", () => _presenter.RemoveJournal(CurrentJournal));
            AddButton("New Category", () =>
            {
                // Only a node that carries a category can hold a new category or account; on an
                // account row these buttons do nothing.
                if (CurrentNode?.Category != null)
                    _presenter.CreateCategory(CurrentNode.Category);
            });
            AddButton("New Account", () =>
            {
                if (CurrentNode?.Category != null)
                    _presenter.CreateAccount(CurrentJournal, CurrentNode.Category);
            });
            AddButton("Edit", () =>
            {
                // When a node carries both, the account is edited or deleted ahead of its
                // category.
                if (CurrentNode?.JournalAccount != null)
                    _presenter.EditAccount(CurrentNode.JournalAccount);
                else if (CurrentNode?.Category != null)
                    _presenter.EditCategory(CurrentNode.Category);
            });
            AddButton("Delete", () =>
            {
                if (CurrentNode?.JournalAccount != null)
                    _presenter.DeleteAccount(CurrentNode.JournalAccount);
                else if (CurrentNode?.Category != null)
                    _presenter.DeleteCategory(CurrentNode.Category);
            });
            AddButton("Assign to Role", () =>
            {
                if (mappingBindingSource.Current is UIAccountTypeMap mapping)
                {
                    mapping.AssignedAccount = CurrentNode?.JournalAccount;
                    // The assignment is made on the object and not through the grid, so
                    // ResetCurrentItem is what redraws the row's Account cell.
                    mappingBindingSource.ResetCurrentItem();
                }
            });
            AddButton("Post Closing Entry", () => _presenter.PostClosingEntry(CurrentJournal));
            AddButton("Import Budgets", () => _presenter.ImportAccountBudgets(CurrentJournal));
            AddButton("Save", () =>
            {
                // Commit is only called when every journal passes validation.
                if (ValidateConfig())
                    _presenter.Commit();
            });
            // WinForms lays out docked controls from the last added to the first. The buttons take
            // the top, then the journals take the left, the sequences the bottom and the mapping
            // the right, and the accounts grid, added first, fills what is left.
            Controls.AddRange(new Control[] { accountsGrid, mappingGrid, sequencesGrid, journalsGrid, buttonsPanel });
        }

        [CreateNew]
        public JournalConfigViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        private FormattedJournal CurrentJournal
        {
            get { return journalsBindingSource.Current as FormattedJournal; }
        }

        private AccountListNode CurrentNode
        {
            get { return accountsBindingSource.Current as AccountListNode; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        public void UpdateData(IList<FormattedJournal> journals)
        {
            // The list is kept because ValidateConfig checks every journal in it, not only the one
            // shown.
            _journals = journals;
            journalsBindingSource.DataSource = journals;
        }

        public void UpdateData(IList<AccountListNode> accountListNodes, IList<UIAccountTypeMap> accountRoleMapping,
            FormattedNumberSequence receiptSequence, FormattedNumberSequence paymentSequence,
            FormattedNumberSequence ledgerTxSequence, FormattedNumberSequence transactionSequence,
            FormattedNumberSequence depositSequence, FormattedNumberSequence cmaReceiptSequence,
            FormattedNumberSequence cmaPaymentSequence)
        {
            accountsBindingSource.DataSource = accountListNodes;
            mappingBindingSource.DataSource = accountRoleMapping;
            // The seven sequences are placed in the order SequenceNames labels them, one grid row
            // each.
            sequencesBindingSource.DataSource = new List<FormattedNumberSequence> { receiptSequence, paymentSequence, ledgerTxSequence, transactionSequence, depositSequence, cmaReceiptSequence, cmaPaymentSequence };
        }

        public void UpdateLookUp(IList<AccountTypeInfo> accountTypes, IList<JournalTypeInfo> journalTypes, IList<AccountCategory> accountCategories)
        {
            _journalTypes = journalTypes;
            _accountCategories = accountCategories;
        }

        public bool ValidateConfig()
        {
            // All stops at the first journal that fails, so journals after it are not validated on
            // that Save.
            return _journals.All(journal => _presenter.ValidateJournal(journal));
        }

        private static DataGridView NewGrid(DockStyle dock)
        {
            // Every grid starts read-only and single-select with no new-row line, and shows only
            // the columns added to it.
            return new DataGridView { Dock = dock, Width = 250, Height = 170, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true, MultiSelect = false };
        }

        private void AddButton(string text, Action click)
        {
            var button = new Button { Text = text, AutoSize = true };
            // Each button runs its action on click; the FlowLayoutPanel lines them up in the order
            // they were added.
            button.Click += (s, e) => click();
            buttonsPanel.Controls.Add(button);
        }
    }
}
