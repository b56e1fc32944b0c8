/*
 * Edits one journal's account budgets in a grid bound to a list of formatted budgets. The host
 * injects the presenter and then calls LoadJournal, which remembers the journal and asks the
 * presenter for look-up data. UpdateData receives the account, division, cost centre and budget
 * set choices, and UpdateBudgets receives the rows to show. The Load button asks for the budgets
 * of the chosen year and set, and the Save button hands the edited list back to the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The account budgets of one journal: a financial year and budget set chosen, a row an account
    /// (with its division and cost centre) and a column a month of the year; Save stores them.
    /// </summary>
    [SmartPart]
    public class AccountBudgetEditView : BaseView, IAccountBudgetEditView
    {
        /// <summary>
        /// Set once by the Presenter property. Every load and save goes through it, so the setter
        /// must have run before LoadJournal.
        /// </summary>
        private AccountBudgetEditViewPresenter _presenter;
        /// <summary>
        /// Null until UpdateBudgets runs, which is why Save checks it. The grid edits these objects
        /// in place, and Save commits this same list.
        /// </summary>
        private BindingList<FormattedAccountBudget> budgets;
        private readonly SpinEdit yearSpinEdit = new SpinEdit { Dock = DockStyle.Top };
        private readonly LookUpEdit budgetSetLookUpEdit = new LookUpEdit { Dock = DockStyle.Top };
        /// <summary>
        /// The account, division and cost centre cells each store the value member (an ID) and show
        /// the display member (a name).
        /// </summary>
        private readonly RepositoryItemLookUpEdit accountRepositoryItem = new RepositoryItemLookUpEdit { DisplayMember = "AccountName", ValueMember = "AccountID" };
        private readonly RepositoryItemLookUpEdit divisionRepositoryItem = new RepositoryItemLookUpEdit { DisplayMember = "DivisionName", ValueMember = "DivisionID" };
        private readonly RepositoryItemLookUpEdit costCentreRepositoryItem = new RepositoryItemLookUpEdit { DisplayMember = "Name", ValueMember = "CostCenterID" };
        private readonly GridControl budgetGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView budgetGridView = new GridView();
        /// <summary>
        /// Holds the journal given to LoadJournal. UpdateData uses it to pick that journal's
        /// accounts out of the journal list, so LoadJournal must come first.
        /// </summary>
        private long journalID;

        public AccountBudgetEditView()
        {
            budgetSetLookUpEdit.Properties.DisplayMember = "DisplayName";
            budgetSetLookUpEdit.Properties.ValueMember = "AccountBudgetSetID";
            budgetGridControl.MainView = budgetGridView;
            budgetGridView.GridControl = budgetGridControl;
            budgetGridView.Columns.AddVisible("AccountID", "Account").ColumnEdit = accountRepositoryItem;
            budgetGridView.Columns.AddVisible("DivisionID", "Division").ColumnEdit = divisionRepositoryItem;
            budgetGridView.Columns.AddVisible("CostCentreID", "Cost Centre").ColumnEdit = costCentreRepositoryItem;
            // Adds twelve month columns, bound by name to Period1 through Period12 of each budget
            // row.
            for (int period = 1; period <= 12; period++)
            {
                budgetGridView.Columns.AddVisible("Period" + period, "Month " + period);
            }
            var loadButton = new SimpleButton { Text = "Load", Dock = DockStyle.Top };
            loadButton.Click += (s, e) => LoadBudgets();
            var saveButton = new SimpleButton { Text = "Save", Dock = DockStyle.Bottom };
            saveButton.Click += (s, e) => Save();
            // The fill grid is listed first so it takes whatever space the docked controls leave.
            // Among the top-docked controls the last one listed sits highest, so they appear as
            // year, then budget set, then Load, with Save at the bottom.
            Controls.AddRange(new Control[] { budgetGridControl, saveButton, loadButton, budgetSetLookUpEdit, yearSpinEdit });
        }

        [CreateNew]
        public AccountBudgetEditViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter a reference back to this view so it can call the view's
                // update methods.
                _presenter.View = this;
            }
        }

        public void LoadJournal(long JournalID)
        {
            journalID = JournalID;
            // Starts the year at today's year. The value is a decimal because the spin editor
            // holds decimals, and the casts in LoadBudgets and the new-row handler rely on that.
            yearSpinEdit.EditValue = (decimal)DateTime.Today.Year;
            _presenter.LoadLookUp(JournalID, DateTime.Today);
        }

        public void UpdateData(IList<Journal> journals, IList<Division> divisions, IList<CostCentre> costCentre, IList<AccountBudgetSet> budgetSets)
        {
            // If the remembered journal is not in the list, the account choices get a null data
            // source instead of throwing.
            var journal = journals.FirstOrDefault(j => j.JournalID == journalID);
            accountRepositoryItem.DataSource = journal?.JournalAccounts.Select(ja => ja.Account).ToList();
            // Null entries are dropped so the look-ups never bind to a null item.
            divisionRepositoryItem.DataSource = divisions.Where(d => d != null).ToList();
            costCentreRepositoryItem.DataSource = costCentre.Where(c => c != null).ToList();
            budgetSetLookUpEdit.Properties.DataSource = budgetSets;
            // Preselects the set marked default, or else the first set. With no sets the editor is
            // cleared, and Load then does nothing.
            budgetSetLookUpEdit.EditValue = (budgetSets.FirstOrDefault(bs => bs.IsDefault) ?? budgetSets.FirstOrDefault())?.AccountBudgetSetID;
        }

        public void UpdateBudgets(IList<FormattedAccountBudget> budgetList)
        {
            // Copies the rows into a new binding list each time, so rows added in the grid never
            // touch the list the caller passed.
            budgets = new BindingList<FormattedAccountBudget>(budgetList.ToList());
            // A row added in the grid is stamped with the year and the budget set currently chosen
            // above the grid.
            budgets.AddingNew += (s, e) => e.NewObject = new FormattedAccountBudget
            {
                FinancialYearStart = (int)(decimal)yearSpinEdit.EditValue,
                AccountBudgetSetID = (long)budgetSetLookUpEdit.EditValue
            };
            budgetGridControl.DataSource = budgets;
        }

        private void LoadBudgets()
        {
            // The pattern test skips the load when no budget set is chosen, meaning EditValue is
            // null or not a long.
            if (budgetSetLookUpEdit.EditValue is long budgetSetID)
            {
                _presenter.LoadBudgets((int)(decimal)yearSpinEdit.EditValue, budgetSetID, _presenter.AccountingConfig);
            }
        }

        private void Save()
        {
            // Ends any cell edit in progress so its value is written to the bound budget before
            // the list is committed. Without this, the figure still in the open editor would not
            // be saved.
            budgetGridView.CloseEditor();
            if (budgets != null)
            {
                _presenter.Commit(budgets, _presenter.AccountingConfig);
            }
        }
    }
}
