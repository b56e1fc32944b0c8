/*
 * Shows a bank account's reconciliations in one grid and, in a second grid below it, the journal
 * entries of the focused reconciliation, with buttons to undo or print the focused one. SetContext
 * stores the journal and account. LoadData, which runs whenever the ribbon page is activated, asks
 * the presenter for the history, and the presenter answers through the two UpdateData overloads.
 * Moving focus in the top grid asks the presenter for that reconciliation's entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The reconciliation history page: the bank account's reconciliations and, below, the journal
    /// entries the chosen one reconciled; it can undo the chosen reconciliation or print its
    /// documents.
    /// </summary>
    [SmartPart]
    public class ReconcileHistoryView : BaseView, IReconcileHistoryView, IRibbonTabPageView
    {
        private ReconcileHistoryViewPresenter _presenter;
        private Journal journal;
        private Account account;
        /// <summary>
        /// This item is the ribbon tab for the page and is returned through
        /// IRibbonTabPageView.TabBarItem.
        /// </summary>
        private readonly BarCheckItem tabBarCheckItem = new BarCheckItem { Caption = "Reconciliation History" };
        private readonly GridControl reconciliationGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView reconciliationGridView = new GridView();
        private readonly GridControl entryGridControl = new GridControl { Dock = DockStyle.Bottom, Height = 200 };
        private readonly GridView entryGridView = new GridView();

        public ReconcileHistoryView()
        {
            reconciliationGridControl.MainView = reconciliationGridView;
            reconciliationGridView.GridControl = reconciliationGridControl;
            entryGridControl.MainView = entryGridView;
            entryGridView.GridControl = entryGridControl;
            // Each focus change asks for the entries of the newly focused reconciliation, passing
            // its Inner value; when no reconciliation is focused nothing is requested.
            reconciliationGridView.FocusedRowChanged += (s, e) =>
            {
                var reconciliation = SelectedReconciliation;
                if (reconciliation != null)
                    _presenter.LoadJournalEntries(reconciliation.Inner);
            };
            var undoButton = new SimpleButton { Text = "Undo Reconciliation", Dock = DockStyle.Right, Width = 140 };
            var printButton = new SimpleButton { Text = "Print", Dock = DockStyle.Right };
            undoButton.Click += (s, e) =>
            {
                // Undo is requested only while a reconciliation is focused.
                if (SelectedReconciliation != null)
                    _presenter.UndoReconciliation(SelectedReconciliation);
            };
            printButton.Click += (s, e) => _presenter.PrintDocuments(SelectedReconciliation);
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            // Both buttons dock right, and the one added last is laid out first, so Undo sits at
            // the far right with Print to its left.
            buttons.Controls.AddRange(new Control[] { printButton, undoButton });
            // The buttons panel, added last, takes the bottom edge first, the entries grid sits
            // above it, and the reconciliation grid fills the rest.
            Controls.AddRange(new Control[] { reconciliationGridControl, entryGridControl, buttons });
        }

        [CreateNew]
        public ReconcileHistoryViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        private FormattedReconciliation SelectedReconciliation
        {
            // Null when no row is focused or the focused row is not a FormattedReconciliation.
            get { return reconciliationGridView.GetFocusedRow() as FormattedReconciliation; }
        }

        public void SetContext(Journal journal, Account account)
        {
            // Only stored; nothing loads until LoadData runs, as it does on page activation.
            this.journal = journal;
            this.account = account;
        }

        /// <summary>Lists the reconciliations of the account set; nothing before one is set.</summary>
        public void LoadData()
        {
            if (journal != null && account != null)
                _presenter.LoadHistory(journal, account);
        }

        public void UpdateData(IList<FormattedReconciliation> reconciliations)
        {
            reconciliationGridControl.DataSource = reconciliations;
            // A new reconciliation list also clears the entries grid, so entries of the
            // reconciliation focused before are not left showing beneath the new list.
            entryGridControl.DataSource = null;
        }

        public void UpdateData(IList<FormattedJournalEntry> journalEntries)
        {
            entryGridControl.DataSource = journalEntries;
        }

        BarCheckItem IRibbonTabPageView.TabBarItem { get { return tabBarCheckItem; } }

        void IRibbonTabPageView.OnPageActivate()
        {
            // Every activation reloads the history, so changes made elsewhere appear when the page
            // is opened again.
            LoadData();
        }

        void IRibbonTabPageView.OnPageDeactivate() { }

        void IRibbonTabPageView.OnPageLoad() { }
    }
}
