/*
 * A journal viewer control that shows one journal's transactions in three modes, chosen by ribbon
 * check buttons: a transaction list, an account summary tree and a ledger of journal entries. The
 * two grid modes share one grid control and swap its MainView. Searches arrive through
 * OnPerformSearch, which stores the criteria and asks the presenter to run FindTransactions or
 * FindJournalEntries. The presenter pushes results back through the OnUpdateData,
 * OnUpdateLookUpData and OnUpdateBalanceData overloads. The injected presenter must be set before
 * OnLoad or SetContext runs, and config must be loaded by OnApplySettings before saved grid
 * layouts are restored or saved. A constructor flag switches between the normal journal viewer and
 * a prescribed-transactions mode, which has an itemised search bar, a journal-name column and one
 * layout slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using LANBEREX.SmartClient.BusinessCore.Interface;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using LANBEREX.BusinessCore.Interface;
using SelbeRa.Accounting.Resources;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Hosted as a composite UI smart part. It derives from ItemListView, which supplies the
    /// SearchBar slot, the result count and the search, open and context-menu hooks overridden
    /// below.
    /// </summary>
    [SmartPart]
    public class TransactionListView : ItemListView
    {
        /// <summary>
        /// Set once through the injected Presenter property. Every button handler and search path
        /// calls through it.
        /// </summary>
        private TransactionListViewPresenter _presenter;

        /// <summary>
        /// Journal given to SetContext. OnSaveSettings uses its type to pick the Office or Trust
        /// layout slots, and the account summary double click copies its JournalID into the
        /// criteria.
        /// </summary>
        private FormattedJournal _contextJournal;
        /// <summary>
        /// Criteria from the last search. ReloadData and the print handlers reuse them, and the
        /// print handlers refuse to run while this is still null.
        /// </summary>
        private TransactionSearchCriteria _currentCriteria;
        /// <summary>
        /// Paging info stored with each search. The account summary double click creates a default
        /// one when no search has run yet.
        /// </summary>
        private PageInfo _currentPage;
        /// <summary>
        /// Created only in normal mode, by the Presenter setter. SetContext, matched mode and the
        /// account summary double click all call into it.
        /// </summary>
        private TransactionSearchBarView _searchBar;
        /// <summary>
        /// Search bar used instead of the normal one when prescribed transactions are shown.
        /// </summary>
        private TransactionItemisedSearchBarView _itemizedSearchBar = new TransactionItemisedSearchBarView();

        /// <summary>
        /// Persisted settings holding serialized grid layouts as byte arrays, one set per journal
        /// type plus one for the itemised list.
        /// </summary>
        private TransactionListViewConfig config;

        /// <summary>
        /// Mode flag set only by the constructors. It decides which search bar, ribbon page, layout
        /// slot and search call are used.
        /// </summary>
        private bool _toShowPrescribedTransactions;
        private RibbonPage _intergratedRibbon;
        /// <summary>
        /// Turned on by SetContextForMatchedJournalEntries. It lets the ledger grid's popup menu
        /// offer Unmatch.
        /// </summary>
        private bool _matchedTransactionsMode = false;

        /// <summary>
        /// Builds the normal (non-prescribed) viewer. It also filters the grid's popup menu so that
        /// grouping and best-fit entries do not appear when the menu opens over a row.
        /// </summary>
        public TransactionListView()
        {
            this._toShowPrescribedTransactions = false;
            this._intergratedRibbon = null;
            InitializeComponent();
            setLocalisation();
            transactionsGridView.PopupMenuShowing += (s, e) =>
            {
                // Menu items are found by their localized caption through GridLocalizer, so the
                // lookup follows the active UI language. When the menu opens outside a row, the
                // lookup is skipped and nothing is removed.
                List<GridStringId> stringIdExcluded = new List<GridStringId>() { GridStringId.MenuColumnGroup, GridStringId.MenuColumnGroupBox, GridStringId.MenuColumnGroupPanel, GridStringId.MenuColumnBestFit };
                foreach (GridStringId gridString in stringIdExcluded)
                {
                    DevExpress.Utils.Menu.DXMenuItem curMenuItem = e.HitInfo.InRow ? e.Menu.Items[GridLocalizer.Active.GetLocalizedString(gridString)] : null;
                    if (curMenuItem != null)
                    {
                        e.Menu.Items.Remove(curMenuItem);
                    }
                }
            };
        }

        /// <summary>
        /// Builds the viewer in the given mode and keeps the ribbon page passed in. Unlike the
        /// default constructor, it attaches no popup-menu filter.
        /// </summary>
        public TransactionListView(Boolean toShowPrescribedTransactions, RibbonPage intergratedRibbon)
        {
            this._toShowPrescribedTransactions = toShowPrescribedTransactions;
            this._intergratedRibbon = intergratedRibbon;
            InitializeComponent();
            setLocalisation();
        }

        /// <summary>
        /// Must run after InitializeComponent, because it reads controls created there. It sets
        /// localized captions and registers transactionsGridView both as the base class's item view
        /// and as the grid's starting MainView.
        /// </summary>
        void setLocalisation()
        {
            this.trustPaymentBarButtonItem.Caption = UIResources.RecordTrustPayment;
            this.trustReceiptBarButtonItem.Caption = UIResources.RecordTrustReceipt;
            ItemXtraGridView = transactionsGridView;
            journalEntriesGridControl.MainView = transactionsGridView;
        }

        /// <summary>
        /// ObjectBuilder injects a new presenter here. The setter links presenter and view, passes
        /// the prescribed flag to the presenter, then installs the search bar: a new
        /// TransactionSearchBarView added to the work item in normal mode, or the itemised bar
        /// otherwise.
        /// </summary>
        [CreateNew]
        public TransactionListViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
                // The presenter learns the mode before any search bar exists, so searches it
                // starts later already know whether to include prescribed transactions.
                this._presenter.SetPrescibed(this._toShowPrescribedTransactions);

                if (!this._toShowPrescribedTransactions)
                {
                    // AddNew both creates the search bar and registers it as a smart part of the
                    // presenter's work item.
                    this._searchBar = this._presenter.WorkItem.SmartParts.AddNew<TransactionSearchBarView>();
                }

                if (!this._toShowPrescribedTransactions)
                {
                    SearchBar = _searchBar;
                }
                else
                {
                    SearchBar = _itemizedSearchBar;
                }
            }
        }

        /// <summary>
        /// After the base load, normal mode adds the journal ribbon page to the
        /// "ContextualMainMenu" extension site. The presenter is then told the view is ready, and
        /// attachment links are wired. Prescribed mode restores its itemised layout and is the only
        /// mode that shows the journal name column.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this._toShowPrescribedTransactions)
            {
                this.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(journalRibbonPage);
            }
            this._presenter.OnViewReady();
            // Clicking an attachment link forwards its Uri to the presenter, which opens the
            // document.
            attachmentItemHyperLinkEdit.OpenAttachment += (s, a) => this._presenter.OpenAttachment(a.Uri);
            if (_toShowPrescribedTransactions)
            {
                applyConfig();
            }
            colJournalName.Visible = _toShowPrescribedTransactions;
        }

        /// <summary>
        /// Restores the itemised transaction layout saved by OnSaveSettings. Stored bytes that fail
        /// to load are ignored, so the designer layout stays in place.
        /// </summary>
        private void applyConfig()
        {
            if (config.TransactionItemisedListViewLayout != null)
            {
                try
                {
                    transactionsGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.TransactionItemisedListViewLayout));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Lets callers switch multi-row selection in the transaction list on or off.
        /// </summary>
        public void SetMultiSelect(bool active)
        {
            transactionsGridView.OptionsSelection.MultiSelect = active;
        }

        /// <summary>
        /// Puts the view into matched-entries mode. It applies the journal context when one is
        /// given, switches to the ledger, and passes the journal and account to the search bar. It
        /// then empties the context menu and hides the ribbon groups. The groups are hidden last,
        /// so the type-based visibility that SetContext applies is overridden.
        /// </summary>
        public void SetContextForMatchedJournalEntries(FormattedJournal journal, long? accountId)
        {
            this._matchedTransactionsMode = true;
            if (journal != null)
            {
                this.SetContext(journal);
            }
            journalEntriesGridControl.MainView = ledgerGridView;
            this._searchBar.SetContextForMatchedJournalEntries(journal, accountId);
            // Setting Down raises DownChanged, which reaches journalViewButton_DownChanged. That
            // handler reloads data and shows the ledger balance controls.
            ledgerViewBarButton.Down = true;
            addContextMenuItems(matchedTransactionListMode: true);
            addRibbonButtons(matchedTransactionListMode: true);
        }

        /// <summary>
        /// Applies a journal context. It updates the presenter and the search bar, rebuilds the
        /// context menu and shows the ribbon groups for the journal type. Office shows the office
        /// group, Trust shows the trust group, and General shows both. Saved layouts are restored
        /// only for Office and Trust, so a General journal keeps the designer layout.
        /// </summary>
        public void SetContext(FormattedJournal journal)
        {
            this._contextJournal = journal;
            this._presenter.SetContext(journal);
            this._searchBar.SetContext(journal);
            addContextMenuItems(matchedTransactionListMode: false);
            // The journal stores its type as an int, and it is cast to the enum for the
            // comparisons below.
            LANBEREX.Accounting.Interface.Constants.JournalType journalType = (LANBEREX.Accounting.Interface.Constants.JournalType)journal.JournalType;
            this.officeRibbonPageGroup.Visible = journalType == LANBEREX.Accounting.Interface.Constants.JournalType.Office || journalType == LANBEREX.Accounting.Interface.Constants.JournalType.General;
            this.trustRibbonPageGroup.Visible = journalType == LANBEREX.Accounting.Interface.Constants.JournalType.Trust || journalType == LANBEREX.Accounting.Interface.Constants.JournalType.General;
            // The journal-entry and ledger layouts are restored only when a transaction layout was
            // saved. If one restore throws, the later ones in the same block are skipped.
            if (journalType == LANBEREX.Accounting.Interface.Constants.JournalType.Office)
            {
                if (config.OfficeTransactionViewLayout != null)
                {
                    try
                    {
                        transactionsGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.OfficeTransactionViewLayout));
                        if (config.OfficeJournalEntriesViewLayout != null)
                        {
                            journalEntriesGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.OfficeJournalEntriesViewLayout));
                        }
                        if (config.OfficeLedgerViewLayout != null)
                        {
                            ledgerGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.OfficeLedgerViewLayout));
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else if (journalType == LANBEREX.Accounting.Interface.Constants.JournalType.Trust)
            {
                if (config.TrustTransactionViewLayout != null)
                {
                    try
                    {
                        transactionsGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.TrustTransactionViewLayout));
                        if (config.TrustJournalEntriesViewLayout != null)
                        {
                            journalEntriesGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.TrustJournalEntriesViewLayout));
                        }
                        if (config.TrustLedgerViewLayout != null)
                        {
                            ledgerGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.TrustLedgerViewLayout));
                        }
                    }
                    catch
                    {
                    }
                }
            }

        }

        /// <summary>
        /// The matched list is refreshed only when both ids are present. Otherwise the call does
        /// nothing.
        /// </summary>
        public void RefreshMatchedList(long? journalId, long? accountId)
        {
            if (journalId.HasValue && accountId.HasValue)
            {
                this._searchBar.RefreshMatchedList(journalId.Value, accountId.Value);
            }

        }

        /// <summary>
        /// Rebuilds the shared context-menu template from scratch. In matched mode it stays empty,
        /// so OnShowContextMenu adds no items of its own.
        /// </summary>
        private void addContextMenuItems(bool matchedTransactionListMode)
        {
            contextPopupMenu.ItemLinks.Clear();
            if (!matchedTransactionListMode)
            {
                contextPopupMenu.ItemLinks.Add(showDocumentBarButtonItem);
                contextPopupMenu.ItemLinks.Add(viewBarButtonItem);
            }
        }

        /// <summary>
        /// Hides the view-switch, trust and office groups in matched mode and shows all three
        /// otherwise, regardless of journal type.
        /// </summary>
        private void addRibbonButtons(bool matchedTransactionListMode)
        {
            this.trustRibbonPageGroup.Visible = !matchedTransactionListMode;
            this.officeRibbonPageGroup.Visible = !matchedTransactionListMode;
            this.supplierRibbonPageGroup.Visible = !matchedTransactionListMode;
        }

        /// <summary>
        /// Called by the base class when the search bar runs a search. The criteria are stored and
        /// stamped with the prescribed flag. Normal mode then searches journal entries while the
        /// ledger button is down and transactions otherwise. Prescribed mode always searches
        /// transactions.
        /// </summary>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            _currentCriteria = e.SearchCriteria as TransactionSearchCriteria;
            _currentCriteria.ShowPrescribed = _toShowPrescribedTransactions;
            _currentPage = e.PageInfo;

            if (!this._toShowPrescribedTransactions)
            {
                if (this.ledgerViewBarButton.Down)
                {
                    if (this.ledgerViewBarButton.Down)
                    {
                        // A ledger search without an account is refused with a message. The
                        // criteria and page have already been stored, so a later ReloadData can
                        // still send them.
                        if (!_currentCriteria.AccountID.HasValue)
                        {
                            MessageBox.Show("You must specify an account to show journal entries", "Search", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    this._presenter.FindJournalEntries(_currentCriteria);
                }
                else
                {
                    this._presenter.FindTransactions(_currentCriteria);
                }
            }
            else
            {
                this._presenter.FindTransactions(_currentCriteria);
            }

        }

        /// <summary>
        /// Feeds the account list to both account lookup editors, which share this binding source.
        /// </summary>
        public void OnUpdateLookUpData(IList<Account> list)
        {
            this.accountBindingSource.DataSource = list;
        }

        /// <summary>
        /// Fills the lookup editors that turn stored ids into names. Both cost-centre columns are
        /// shown only when at least one cost centre exists; for example, an empty list hides both.
        /// When they are shown, the journal entries column is moved back to position 2.
        /// </summary>
        public void OnUpdateLookUpData(IList<LANBEREX.Accounting.Interface.Constants.TransactionTypeInfo> transactionTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres, IList<Journal> journals, IList<Division> divisions)
        {
            this.transactionTypeBindingSource.DataSource = transactionTypes;
            this.taxCodesBindingSource.DataSource = taxCodes;
            this.costCentreBindingSource.DataSource = costCentres;
            this.journalBindingSource.DataSource = journals;
            this.divisonNameBindingSource.DataSource = divisions;
            colCostCentreID.Visible = colCostCentreID1.Visible = costCentres.Count > 0;
            if (colCostCentreID.Visible)
            {
                colCostCentreID.VisibleIndex = 2;
            }
        }

        /// <summary>
        /// Binds an asynchronously loaded transaction list to the shared grid. A handler is
        /// attached to each new source so the result count follows its TotalCountChanged event.
        /// </summary>
        public void OnUpdateData(AsyncListSource<FormattedTransaction> transactions)
        {
            journalEntriesGridControl.DataSource = transactions;
            transactions.TotalCountChanged += (s, e) => SetResultCount(e.Data);
        }

        /// <summary>
        /// Same binding as the transaction overload, used when the presenter returns ledger journal
        /// entries.
        /// </summary>
        public void OnUpdateData(AsyncListSource<FormattedJournalEntry> journalEntries)
        {
            journalEntriesGridControl.DataSource = journalEntries;
            journalEntries.TotalCountChanged += (s, e) => SetResultCount(e.Data);
        }

        /// <summary>
        /// Binds the account summary rows to the tree list, which nests them by its key field.
        /// </summary>
        public void OnUpdateData(List<UIAccountCategoryInfo> list)
        {
            accountSummaryBindingSource.DataSource = list;
        }

        /// <summary>
        /// The balance uses the current culture's currency format with two decimals. A null balance
        /// leaves the previous text in place. The label's date uses the short date pattern.
        /// </summary>
        public void OnUpdateBalanceData(decimal? closingBalance, DateTime dateAsAt)
        {
            if (closingBalance.HasValue)
            {
                ledgerBalanceTextEdit.EditValue = closingBalance.Value.ToString("c2");
            }
            this.ledgerBalanceLabel.Text = string.Format("Ledger balance as at {0:d}:", dateAsAt);
        }

        private void trustReceiptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.AddTrustReceipt();
        }

        private void trustPaymentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.AddTrustPayment();
        }

        private void officeReceiptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.AddOfficeReceipt();
        }

        private void officePaymentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.AddOfficePayment();
        }

        /// <summary>
        /// Reverses the focused transaction. With no focused row, or in account summary mode,
        /// nothing happens.
        /// </summary>
        private void reverseBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedTransaction item = GetFocusedTransaction();
            if (item == null)
                return;
            this._presenter.ReverseTransaction(item);
        }

        /// <summary>
        /// Prints ledger entries directly. journalViewButton_DownChanged subscribes this handler
        /// only in ledger mode, and the first check also stops it in every other mode. A search
        /// with both date bounds must have run first.
        /// </summary>
        private void printBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (journalEntriesGridControl.MainView != ledgerGridView)
                return;
            if (_currentCriteria == null)
            {
                MessageBox.Show("You must first run a search when printing transactions or journal entries", "Print", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!_currentCriteria.EntryDateBound1.HasValue || !_currentCriteria.EntryDateBound2.HasValue)
            {
                MessageBox.Show("You must specify a date range when printing transactions or journal entries", "Print", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (journalEntriesGridControl.MainView == ledgerGridView)
            {
                this._presenter.PrintJournalEntries(_currentCriteria);
            }
        }

        private void viewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.ViewTransaction(GetFocusedTransaction());
        }

        /// <summary>
        /// Returns the focused transaction for the active grid view. In the ledger, the focused
        /// journal entry's owning Transaction is returned. A negative row handle or the account
        /// summary mode gives null.
        /// </summary>
        private FormattedTransaction GetFocusedTransaction()
        {
            FormattedTransaction transaction = null;
            if (journalEntriesGridControl.MainView == transactionsGridView && transactionsGridView.FocusedRowHandle >= 0)
            {
                transaction = transactionsGridView.GetRow(transactionsGridView.FocusedRowHandle) as FormattedTransaction;
            }
            else if (journalEntriesGridControl.MainView == ledgerGridView && ledgerGridView.FocusedRowHandle >= 0)
            {
                transaction = ((FormattedJournalEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle)).Transaction;
            }

            return transaction;
        }

        /// <summary>
        /// Collects selected transactions from the active view. In the ledger, each selected entry
        /// maps to its owning transaction, so two entries of the same transaction give that
        /// transaction twice. Returns null when neither grid view is active.
        /// </summary>
        private IList<FormattedTransaction> GetSelectedTransactions()
        {
            IList<FormattedTransaction> transaction = null;
            if (journalEntriesGridControl.MainView == transactionsGridView)
            {
                transaction = transactionsGridView.GetSelectedRows().Select(r => transactionsGridView.GetRow(r) as FormattedTransaction).ToList();
            }
            else if (journalEntriesGridControl.MainView == ledgerGridView)
            {
                transaction = ledgerGridView.GetSelectedRows().Select(r => ((FormattedJournalEntry)ledgerGridView.GetRow(r)).Transaction).ToList();
            }
            return transaction;
        }

        /// <summary>
        /// Opening an item from the base list opens the focused transaction through the presenter.
        /// </summary>
        protected override void OnItemOpen(SelectEventArgs e)
        {
            this._presenter.ViewTransaction(GetFocusedTransaction());
        }

        private void reloadBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ReloadData();
        }

        private void recordTransactionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.RecordTransaction();
        }

        /// <summary>
        /// Does nothing when the transaction list has no focused row. Otherwise it fills the popup
        /// with the items currently in contextPopupMenu. It then publishes a global event so other
        /// modules can add items before the base class shows the menu.
        /// </summary>
        protected override void OnShowContextMenu(ContextMenuEventArgs e)
        {
            if (transactionsGridView.FocusedRowHandle == GridControl.InvalidRowHandle)
            {
                return;
            }

            e.PopupMenu.ClearLinks();
            e.PopupMenu.AddItems(contextPopupMenu.ItemLinks.Cast<BarItemLink>().Select(lnk => lnk.Item).ToArray());

            // Global publication scope lets subscribers in any work item, not only this one,
            // receive the request.
            this._presenter.WorkItem.EventTopics["Accounting.TransactionListContextMenuRequested"].Fire(this, e, this.WorkItem, PublicationScope.Global);
            base.OnShowContextMenu(e);
        }

        /// <summary>
        /// Unmatches the ledger entry focused by ledgerGridView_MenuShowing. It returns quietly
        /// when no row is focused or the row is not a journal entry.
        /// </summary>
        private void Unmatch_Click(object sender, EventArgs e)
        {
            int focusedRowHandle = this.ledgerGridView.FocusedRowHandle;
            if (focusedRowHandle == GridControl.InvalidRowHandle)
            {
                return;
            }

            var item = this.ledgerGridView.GetRow(focusedRowHandle) as FormattedJournalEntry;
            if (item == null)
            {
                return;
            }

            this._presenter.UnmatchTransactions(item);
        }

        /// <summary>
        /// In matched mode, the row under the pointer is focused first, so Unmatch_Click acts on
        /// the clicked row rather than on the previous focus. Unmatch is offered only when that row
        /// is a journal entry.
        /// </summary>
        private void ledgerGridView_MenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (this._matchedTransactionsMode)
            {
                (sender as GridView).FocusedRowHandle = e.HitInfo.RowHandle;
                if (ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle) is FormattedJournalEntry)
                {
                    e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Unmatch", Unmatch_Click));
                }
            }
        }

        /// <summary>
        /// Prints documents for every selected transaction. An empty or missing selection does
        /// nothing.
        /// </summary>
        private void showDocumentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            IList<FormattedTransaction> transactions = GetSelectedTransactions();
            if (transactions == null || transactions.Count == 0)
                return;
            this._presenter.PrintDocument(transactions.ToArray());
        }

        /// <summary>
        /// Shared DownChanged handler for the three view buttons, which form one check group. It
        /// first reloads data for the newly chosen mode and resets every control to hidden or
        /// visible. It then shows the controls for that mode. In transaction list mode, print is a
        /// dropdown of printTransactionsMenu; in ledger mode, print is a plain button that prints
        /// directly.
        /// </summary>
        private void journalViewButton_DownChanged(object sender, ItemClickEventArgs e)
        {
            ReloadData();
            ResultSummaryVisible = false;
            journalEntriesGridControl.Visible = false;
            accountSummaryTreeList.Visible = false;
            this.ledgerBalanceLabel.Visible = this.ledgerBalanceTextEdit.Visible = false;
            this.printBarButtonItem.Visibility = BarItemVisibility.Always;
            this.showDocumentBarButtonItem.Visibility = BarItemVisibility.Always;
            this.viewBarButtonItem.Visibility = BarItemVisibility.Always;
            this.reverseBarButtonItem.Visibility = BarItemVisibility.Always;
            // Removing the handler before the conditional re-add keeps at most one subscription,
            // so a ledger print click never fires twice.
            this.printBarButtonItem.ItemClick -= printBarButtonItem_ItemClick;
            if (this.transactionListViewBarButton.Down)
            {
                this.journalEntriesGridControl.MainView = this.transactionsGridView;
                this.journalEntriesGridControl.Visible = true;
                this.SearchBar.Visible = true;
                this.AllowPrintSelectedTransactions(true);
            }
            else if (this.accountSummaryBarButton.Down)
            {
                this.accountSummaryTreeList.Visible = true;
                this.SearchBar.Visible = false;
                this.AllowPrintSelectedTransactions(false);
                this.printBarButtonItem.Visibility = BarItemVisibility.Never;
                this.showDocumentBarButtonItem.Visibility = BarItemVisibility.Never;
                this.viewBarButtonItem.Visibility = BarItemVisibility.Never;
                this.reverseBarButtonItem.Visibility = BarItemVisibility.Never;
            }
            else if (this.ledgerViewBarButton.Down)
            {
                this.journalEntriesGridControl.MainView = this.ledgerGridView;
                this.journalEntriesGridControl.Visible = true;
                this.SearchBar.Visible = true;
                this.ledgerBalanceLabel.Visible = this.ledgerBalanceTextEdit.Visible = true;
                this.AllowPrintSelectedTransactions(false);
                this.printBarButtonItem.ItemClick += printBarButtonItem_ItemClick;
            }
        }

        /// <summary>
        /// Turns the print button into a dropdown of the print menu when allowed, or back into a
        /// plain button with no dropdown.
        /// </summary>
        private void AllowPrintSelectedTransactions(bool allow)
        {
            this.printBarButtonItem.ActAsDropDown = allow;
            this.printBarButtonItem.ButtonStyle = allow ? BarButtonStyle.DropDown : BarButtonStyle.Default;
            this.printBarButtonItem.DropDownControl = allow ? this.printTransactionsMenu : null;
        }

        /// <summary>
        /// Repeats the search for the active mode and returns true when a request was sent. The
        /// transaction list needs stored criteria. The ledger passes them even when null, and the
        /// account summary needs none.
        /// </summary>
        private bool ReloadData()
        {
            if (this.transactionListViewBarButton.Down)
            {
                if (this._currentCriteria != null)
                {
                    this._presenter.FindTransactions(this._currentCriteria);
                    return true;
                }
            }
            else if (this.accountSummaryBarButton.Down)
            {
                this._presenter.FindAccountSummaries();
                return true;
            }
            else if (this.ledgerViewBarButton.Down)
            {
                this._presenter.FindJournalEntries(this._currentCriteria);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads persisted settings. A new empty config replaces a missing one, so later layout
        /// reads find an object with null slots.
        /// </summary>
        protected override void OnApplySettings()
        {
            this.config = this.GetViewConfig<TransactionListViewConfig>();
            if (this.config == null)
            {
                this.config = new TransactionListViewConfig();
            }
        }

        /// <summary>
        /// Serializes all three grid layouts, then stores them by mode. Normal mode with an Office
        /// or Trust context fills that type's three slots, while a General journal stores nothing
        /// new. Prescribed mode, or normal mode with no context, stores only the transaction layout
        /// in the itemised slot. The config is written back in every case.
        /// </summary>
        protected override void OnSaveSettings()
        {
            var transactionsLayoutMemoryStream = new System.IO.MemoryStream();
            transactionsGridView.SaveLayoutToStream(transactionsLayoutMemoryStream);
           
            var journalEntriesLayoutMemoryStream = new System.IO.MemoryStream();
            journalEntriesGridView.SaveLayoutToStream(journalEntriesLayoutMemoryStream);

            var ledgerLayoutMemoryStream = new System.IO.MemoryStream();
            ledgerGridView.SaveLayoutToStream(ledgerLayoutMemoryStream);

            if (!this._toShowPrescribedTransactions && _contextJournal != null)
            {
                if (_contextJournal.JournalType == (int)LANBEREX.Accounting.Interface.Constants.JournalType.Office)
                {
                    config.OfficeTransactionViewLayout = transactionsLayoutMemoryStream.ToArray();
                    config.OfficeJournalEntriesViewLayout = journalEntriesLayoutMemoryStream.ToArray();
                    config.OfficeLedgerViewLayout = ledgerLayoutMemoryStream.ToArray();
                }
                else if (_contextJournal.JournalType == (int)LANBEREX.Accounting.Interface.Constants.JournalType.Trust)
                {
                    config.TrustTransactionViewLayout = transactionsLayoutMemoryStream.ToArray();
                    config.TrustJournalEntriesViewLayout = journalEntriesLayoutMemoryStream.ToArray();
                    config.TrustLedgerViewLayout = ledgerLayoutMemoryStream.ToArray();
                }
            }
            else
            {
                config.TransactionItemisedListViewLayout = transactionsLayoutMemoryStream.ToArray();
            }
            this.SaveViewConfig(config);
        }

        /// <summary>
        /// Double-clicking an account row opens that account's ledger. Rows whose AccountID is 0
        /// are ignored. Without a prior search, the criteria come from the search bar. The journal
        /// and account are then set, and pressing the ledger button triggers ReloadData, which
        /// calls FindJournalEntries with them.
        /// </summary>
        private void accountSummaryTreeList_DoubleClick(object sender, EventArgs e)
        {
            if (accountSummaryTreeList.Selection.Count == 0)
            {
                return;
            }

            DevExpress.XtraTreeList.Nodes.TreeListNode selectedNode = accountSummaryTreeList.Selection[0];

            var acctRecord = accountSummaryTreeList.GetDataRecordByNode(selectedNode) as UIAccountCategoryInfo;

            if (acctRecord.AccountID == 0)
            {
                return;
            }

            if (this._currentCriteria == null)
            {
                this._currentCriteria = this.SearchBar.SearchCriteria as TransactionSearchCriteria;
            }
            this._currentCriteria.JournalID = _contextJournal.JournalID;
            this._currentCriteria.AccountID = acctRecord.AccountID;
            // A default page is created only when no search has stored one.
            this._currentPage = this._currentPage ?? new PageInfo(0, 200);
            this._searchBar.SetContext(acctRecord);
            this.ledgerViewBarButton.Down = true;
        }

        /// <summary>
        /// Double-clicking a ledger row opens the transaction that owns the focused entry.
        /// </summary>
        private void ledgerGridView_DoubleClick(object sender, EventArgs e)
        {
            this._presenter.ViewTransaction(GetFocusedTransaction());
        }

        /// <summary>
        /// Marks the selected rows of the transaction list, whichever view is active, as suspicious
        /// through the presenter.
        /// </summary>
        private void suspiciousRibbonButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var trs = transactionsGridView.GetSelectedRows().Select(handle => transactionsGridView.GetRow(handle) as FormattedTransaction).ToArray();
            this._presenter.MarkAsSuspicious(trs);
        }

        /// <summary>
        /// Same selection rule as the suspicious handler, clearing the mark instead.
        /// </summary>
        private void notSuspiciousRibbonButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var trs = transactionsGridView.GetSelectedRows().Select(handle => transactionsGridView.GetRow(handle) as FormattedTransaction).ToArray();
            this._presenter.MarkAsNotSuspicious(trs);
        }

        private void journalEntriesGridControl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The attachment column gets the link editor only for rows with a StorageID. Other rows
        /// get no editor and show their plain cell value.
        /// </summary>
        private void transactionsGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colStorageID)
            {
                FormattedTransaction item = transactionsGridView.GetRow(e.RowHandle) as FormattedTransaction;
                if (item != null && !string.IsNullOrEmpty(item.StorageID))
                {
                    e.RepositoryItem = attachmentItemHyperLinkEdit;
                }
                else
                {
                    e.RepositoryItem = null;
                }
            }
        }

        /// <summary>
        /// Editors open only in the attachment column, so its link can be clicked while every other
        /// cell stays read-only.
        /// </summary>
        private void TransactionsGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            e.Cancel = !(transactionsGridView.FocusedColumn == colStorageID);
        }

        /// <summary>
        /// Prints the selected transactions in transaction list mode. An empty selection shows a
        /// message, and in other modes nothing is printed.
        /// </summary>
        private void printSelectedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            IList<FormattedTransaction> transactions = GetSelectedTransactions();
            if (transactions == null || transactions.Count == 0)
            {
                MessageBox.Show("No items are selected for printing", "Print", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (journalEntriesGridControl.MainView == transactionsGridView)
            {
                this._presenter.PrintTransactions(transactions);
            }
        }

        /// <summary>
        /// Prints everything matching the last search: transactions in list mode or journal entries
        /// in ledger mode. Both date bounds must be set first.
        /// </summary>
        private void printByFilterBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_currentCriteria == null)
            {
                MessageBox.Show("You must first run a search when printing transactions or journal entries", "Print", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!_currentCriteria.EntryDateBound1.HasValue || !_currentCriteria.EntryDateBound2.HasValue)
            {
                MessageBox.Show("You must specify a date range when printing transactions or journal entries", "Print", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (journalEntriesGridControl.MainView == transactionsGridView)
            {
                this._presenter.PrintTransactions(this._currentCriteria);
            }
            else if (journalEntriesGridControl.MainView == ledgerGridView)
            {
                this._presenter.PrintJournalEntries(this._currentCriteria);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which owns the binding sources and popup menus
            // created with it, before the base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionListView));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.journalEntriesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAccountID2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCostCentreID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.costCentreLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colDivision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.divisionNameLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.divisonNameBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDebit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCredit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsReconciled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.isReconciledGridCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.taxCodeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.taxCodesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colReconciliationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.journalEntriesGridControl = new DevExpress.XtraGrid.GridControl();
            this.transactionsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.transactionTypeGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.transactionTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colIsReversal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReversesID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReversedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJournalName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.journalNameLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new RepositoryItemAttachmentLink();
            this.accountLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountCodeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.ledgerGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntryDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountCode1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCredit1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDebit1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCostCentreID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDivision1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsReconciled1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentDisplayName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTax1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxCode1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJournalEntryID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemo1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionType1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.journalEntriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.officeReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officePaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.reverseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printTransactionsMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.printSelectedBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printByFilterBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.trustReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.trustPaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.reloadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewDocumentBarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.viewInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordTransactionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.showDocumentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.transactionListViewBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.accountSummaryBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.ledgerViewBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.suspiciousRibbonButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.notSuspiciousRibbonButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.journalRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.trustRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.officeRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.markAsRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.accountSummaryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ledgerBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.ledgerBalanceLabel = new System.Windows.Forms.Label();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.accountSummaryTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colCategoryID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAccountID1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAccountCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colBalance1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAvailableBalance = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.decimalTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.contextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntriesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionNameLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisonNameBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.isReconciledGridCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntriesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeGridLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalNameLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCodeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printTransactionsMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountSummaryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerBalanceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountSummaryTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(FormattedTransaction);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.journalEntriesGridControl);
            this.dataGridViewPanel.Controls.Add(this.accountSummaryTreeList);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(1014, 357);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Location = new System.Drawing.Point(3, 152);
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(1016, 0);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(3, 549);
            this.buttonPanel.Size = new System.Drawing.Size(1016, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Controls.Add(this.panelControl1);
            this.entityListPanel.Location = new System.Drawing.Point(3, 152);
            this.entityListPanel.Size = new System.Drawing.Size(1016, 397);
            this.entityListPanel.Controls.SetChildIndex(this.panelControl1, 0);
            this.entityListPanel.Controls.SetChildIndex(this.xtraTabControl1, 0);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(1016, 359);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(1014, 357);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(719, 326);
            // 
            // journalEntriesGridView
            // 
            this.journalEntriesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAccountID2,
            this.colAccountID,
            this.colCostCentreID,
            this.colDivision,
            this.colMemo,
            this.colDebit,
            this.colCredit,
            this.colTax,
            this.colIsReconciled,
            this.colTaxCode,
            this.colReconciliationDate});
            this.journalEntriesGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.journalEntriesGridView.GridControl = this.journalEntriesGridControl;
            this.journalEntriesGridView.Name = "journalEntriesGridView";
            this.journalEntriesGridView.OptionsBehavior.Editable = false;
            this.journalEntriesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.journalEntriesGridView.OptionsSelection.MultiSelect = true;
            this.journalEntriesGridView.OptionsView.ShowGroupPanel = false;
            this.journalEntriesGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.journalEntriesGridView.OptionsView.ShowIndicator = false;
            // 
            // colAccountID2
            // 
            this.colAccountID2.Caption = "Account Code";
            this.colAccountID2.FieldName = "AccountCode";
            this.colAccountID2.Name = "colAccountID2";
            this.colAccountID2.Visible = true;
            this.colAccountID2.VisibleIndex = 0;
            this.colAccountID2.Width = 87;
            // 
            // colAccountID
            // 
            this.colAccountID.Caption = "Account Name";
            this.colAccountID.FieldName = "AccountName";
            this.colAccountID.Name = "colAccountID";
            this.colAccountID.Visible = true;
            this.colAccountID.VisibleIndex = 1;
            this.colAccountID.Width = 150;
            // 
            // colCostCentreID
            // 
            this.colCostCentreID.AppearanceCell.Options.UseTextOptions = true;
            this.colCostCentreID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCostCentreID.AppearanceHeader.Options.UseTextOptions = true;
            this.colCostCentreID.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCostCentreID.Caption = "Cost Centre";
            this.colCostCentreID.ColumnEdit = this.costCentreLookUpEdit;
            this.colCostCentreID.FieldName = "CostCentreID";
            this.colCostCentreID.Name = "colCostCentreID";
            this.colCostCentreID.OptionsColumn.FixedWidth = true;
            this.colCostCentreID.Visible = true;
            this.colCostCentreID.VisibleIndex = 2;
            this.colCostCentreID.Width = 100;
            // 
            // costCentreLookUpEdit
            // 
            this.costCentreLookUpEdit.Appearance.Options.UseTextOptions = true;
            this.costCentreLookUpEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.costCentreLookUpEdit.AutoHeight = false;
            this.costCentreLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.costCentreLookUpEdit.DataSource = this.costCentreBindingSource;
            this.costCentreLookUpEdit.DisplayMember = "Name";
            this.costCentreLookUpEdit.Name = "costCentreLookUpEdit";
            this.costCentreLookUpEdit.NullText = "";
            this.costCentreLookUpEdit.ValueMember = "CostCenterID";
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.CostCentre);
            // 
            // colDivision
            // 
            this.colDivision.Caption = "Division";
            this.colDivision.ColumnEdit = this.divisionNameLookUpEdit;
            this.colDivision.FieldName = "DivisionID";
            this.colDivision.Name = "colDivision";
            this.colDivision.Visible = true;
            this.colDivision.VisibleIndex = 3;
            // 
            // divisionNameLookUpEdit
            // 
            this.divisionNameLookUpEdit.AutoHeight = false;
            this.divisionNameLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionNameLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionID", "Division ID", 73, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Timestamp", "Timestamp", 61, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CreatedOn", "Created On", 66, DevExpress.Utils.FormatType.DateTime, "dd/MM/yyyy", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CreatedBy", "Created By", 64, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LastUpdatedOn", "Last Updated On", 91, DevExpress.Utils.FormatType.DateTime, "dd/MM/yyyy", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LastUpdatedBy", "Last Updated By", 89, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ParentDivisionID", "Parent Division ID", 95, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ACLGuid", "ACL Guid", 53, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("UniqueID", "Unique ID", 57, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ACL", "ACL", 29, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ParentDivision", "Parent Division", 81, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("_AccountingDivision", "_Accounting Division", 108, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionNameLookUpEdit.DataSource = this.divisonNameBindingSource;
            this.divisionNameLookUpEdit.DisplayMember = "DivisionName";
            this.divisionNameLookUpEdit.Name = "divisionNameLookUpEdit";
            this.divisionNameLookUpEdit.NullText = "";
            this.divisionNameLookUpEdit.ValueMember = "DivisionID";
            // 
            // divisonNameBindingSource
            // 
            this.divisonNameBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // colMemo
            // 
            this.colMemo.FieldName = "Memo";
            this.colMemo.Name = "colMemo";
            this.colMemo.Visible = true;
            this.colMemo.VisibleIndex = 4;
            this.colMemo.Width = 151;
            // 
            // colDebit
            // 
            this.colDebit.AppearanceCell.Options.UseTextOptions = true;
            this.colDebit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDebit.AppearanceHeader.Options.UseTextOptions = true;
            this.colDebit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDebit.Caption = "Debit";
            this.colDebit.DisplayFormat.FormatString = "{0:n2}";
            this.colDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDebit.FieldName = "Debit";
            this.colDebit.Name = "colDebit";
            this.colDebit.Visible = true;
            this.colDebit.VisibleIndex = 5;
            this.colDebit.Width = 100;
            // 
            // colCredit
            // 
            this.colCredit.AppearanceCell.Options.UseTextOptions = true;
            this.colCredit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCredit.AppearanceHeader.Options.UseTextOptions = true;
            this.colCredit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCredit.Caption = "Credit";
            this.colCredit.DisplayFormat.FormatString = "{0:n2}";
            this.colCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCredit.FieldName = "Credit";
            this.colCredit.Name = "colCredit";
            this.colCredit.Visible = true;
            this.colCredit.VisibleIndex = 6;
            this.colCredit.Width = 100;
            // 
            // colTax
            // 
            this.colTax.AppearanceCell.Options.UseTextOptions = true;
            this.colTax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTax.Caption = "Tax";
            this.colTax.DisplayFormat.FormatString = "c2";
            this.colTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTax.FieldName = "Tax";
            this.colTax.Name = "colTax";
            this.colTax.Visible = true;
            this.colTax.VisibleIndex = 8;
            this.colTax.Width = 100;
            // 
            // colIsReconciled
            // 
            this.colIsReconciled.AppearanceHeader.Options.UseTextOptions = true;
            this.colIsReconciled.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colIsReconciled.Caption = "Reconciled";
            this.colIsReconciled.ColumnEdit = this.isReconciledGridCheckEdit;
            this.colIsReconciled.FieldName = "IsReconciled";
            this.colIsReconciled.Name = "colIsReconciled";
            this.colIsReconciled.Visible = true;
            this.colIsReconciled.VisibleIndex = 9;
            this.colIsReconciled.Width = 120;
            // 
            // isReconciledGridCheckEdit
            // 
            this.isReconciledGridCheckEdit.AutoHeight = false;
            this.isReconciledGridCheckEdit.Caption = "Check";
            this.isReconciledGridCheckEdit.Name = "isReconciledGridCheckEdit";
            // 
            // colTaxCode
            // 
            this.colTaxCode.AppearanceCell.Options.UseTextOptions = true;
            this.colTaxCode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTaxCode.AppearanceHeader.Options.UseTextOptions = true;
            this.colTaxCode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTaxCode.ColumnEdit = this.taxCodeLookUpEdit;
            this.colTaxCode.FieldName = "TaxCode";
            this.colTaxCode.Name = "colTaxCode";
            this.colTaxCode.Visible = true;
            this.colTaxCode.VisibleIndex = 7;
            this.colTaxCode.Width = 100;
            // 
            // taxCodeLookUpEdit
            // 
            this.taxCodeLookUpEdit.AutoHeight = false;
            this.taxCodeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.taxCodeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CodeName", "Code Name", 65, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.taxCodeLookUpEdit.DataSource = this.taxCodesBindingSource;
            this.taxCodeLookUpEdit.DisplayMember = "CodeName";
            this.taxCodeLookUpEdit.Name = "taxCodeLookUpEdit";
            this.taxCodeLookUpEdit.ValueMember = "TaxCodeDefinitionID";
            // 
            // taxCodesBindingSource
            // 
            this.taxCodesBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // colReconciliationDate
            // 
            this.colReconciliationDate.FieldName = "ReconciliationDate";
            this.colReconciliationDate.Name = "colReconciliationDate";
            this.colReconciliationDate.Visible = true;
            this.colReconciliationDate.VisibleIndex = 10;
            // 
            // journalEntriesGridControl
            // 
            this.journalEntriesGridControl.DataSource = this.itemBindingSource;
            this.journalEntriesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.journalEntriesGridView;
            gridLevelNode1.RelationName = "JournalEntries";
            this.journalEntriesGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.journalEntriesGridControl.Location = new System.Drawing.Point(0, 0);
            this.journalEntriesGridControl.MainView = this.transactionsGridView;
            this.journalEntriesGridControl.Name = "journalEntriesGridControl";
            this.journalEntriesGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.accountLookUpEdit,
            this.isReconciledGridCheckEdit,
            this.accountCodeLookUpEdit,
            this.taxCodeLookUpEdit,
            this.transactionTypeGridLookUpEdit,
            this.costCentreLookUpEdit,
            this.journalNameLookUpEdit,
            this.attachmentItemHyperLinkEdit,
            this.divisionNameLookUpEdit});
            this.journalEntriesGridControl.ShowOnlyPredefinedDetails = true;
            this.journalEntriesGridControl.Size = new System.Drawing.Size(1014, 357);
            this.journalEntriesGridControl.TabIndex = 1;
            this.journalEntriesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.transactionsGridView,
            this.ledgerGridView,
            this.gridView1,
            this.journalEntriesGridView});
            this.journalEntriesGridControl.Click += new System.EventHandler(this.journalEntriesGridControl_Click);
            // 
            // transactionsGridView
            // 
            this.transactionsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.transactionsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.transactionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate,
            this.colOtherEntityName,
            this.colReferenceNumber,
            this.colDescription,
            this.colAmount,
            this.colTransactionID,
            this.colPaymentDisplayName,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colTransactionType,
            this.colIsReversal,
            this.colLastUpdatedBy,
            this.colLastUpdatedOn,
            this.colReversesID,
            this.colReversedBy,
            this.colOriginalDate1,
            this.colJournalName,
            this.colStorageID});
            this.transactionsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.transactionsGridView.GridControl = this.journalEntriesGridControl;
            this.transactionsGridView.Name = "transactionsGridView";
            this.transactionsGridView.OptionsCustomization.AllowFilter = false;
            this.transactionsGridView.OptionsCustomization.AllowGroup = false;
            this.transactionsGridView.OptionsDetail.AllowZoomDetail = false;
            this.transactionsGridView.OptionsDetail.AutoZoomDetail = true;
            this.transactionsGridView.OptionsDetail.ShowDetailTabs = false;
            this.transactionsGridView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.transactionsGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.transactionsGridView.OptionsFilter.AllowFilterEditor = false;
            this.transactionsGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.transactionsGridView.OptionsFilter.AllowMRUFilterList = false;
            this.transactionsGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.transactionsGridView.OptionsMenu.EnableFooterMenu = false;
            this.transactionsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.transactionsGridView.OptionsSelection.MultiSelect = true;
            this.transactionsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.transactionsGridView.OptionsView.ShowGroupPanel = false;
            this.transactionsGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.transactionsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntryDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.transactionsGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.transactionsGridView_CustomRowCellEdit);
            this.transactionsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.TransactionsGridView_ShowingEditor);
            // 
            // colEntryDate
            // 
            this.colEntryDate.Caption = "Transaction Date";
            this.colEntryDate.DisplayFormat.FormatString = "d";
            this.colEntryDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colEntryDate.FieldName = "TransactionDate";
            this.colEntryDate.Name = "colEntryDate";
            this.colEntryDate.OptionsColumn.AllowEdit = false;
            this.colEntryDate.OptionsColumn.FixedWidth = true;
            this.colEntryDate.OptionsColumn.ReadOnly = true;
            this.colEntryDate.Visible = true;
            this.colEntryDate.VisibleIndex = 0;
            this.colEntryDate.Width = 89;
            // 
            // colOtherEntityName
            // 
            this.colOtherEntityName.Caption = "Other Party";
            this.colOtherEntityName.FieldName = "OtherEntityName";
            this.colOtherEntityName.Name = "colOtherEntityName";
            this.colOtherEntityName.Visible = true;
            this.colOtherEntityName.VisibleIndex = 3;
            this.colOtherEntityName.Width = 123;
            // 
            // colReferenceNumber
            // 
            this.colReferenceNumber.Caption = "Reference";
            this.colReferenceNumber.FieldName = "ReferenceNumber";
            this.colReferenceNumber.Name = "colReferenceNumber";
            this.colReferenceNumber.OptionsColumn.AllowEdit = false;
            this.colReferenceNumber.OptionsColumn.FixedWidth = true;
            this.colReferenceNumber.Visible = true;
            this.colReferenceNumber.VisibleIndex = 2;
            this.colReferenceNumber.Width = 86;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 4;
            this.colDescription.Width = 154;
            // 
            // colAmount
            // 
            this.colAmount.AppearanceCell.Options.UseTextOptions = true;
            this.colAmount.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount.Caption = "Amount";
            this.colAmount.DisplayFormat.FormatString = "{0:n2}";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.OptionsColumn.AllowEdit = false;
            this.colAmount.OptionsColumn.FixedWidth = true;
            this.colAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", "{0:c2}")});
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 5;
            // 
            // colTransactionID
            // 
            this.colTransactionID.Caption = "TransactionID";
            this.colTransactionID.FieldName = "TransactionID";
            this.colTransactionID.Name = "colTransactionID";
            // 
            // colPaymentDisplayName
            // 
            this.colPaymentDisplayName.Caption = "Payment By";
            this.colPaymentDisplayName.FieldName = "PaymentDisplayName";
            this.colPaymentDisplayName.Name = "colPaymentDisplayName";
            this.colPaymentDisplayName.OptionsColumn.AllowEdit = false;
            this.colPaymentDisplayName.OptionsColumn.FixedWidth = true;
            this.colPaymentDisplayName.Width = 108;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.Caption = "Entered On";
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            this.colCreatedOn.Visible = true;
            this.colCreatedOn.VisibleIndex = 6;
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.Caption = "Entered By";
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            this.colCreatedBy.Visible = true;
            this.colCreatedBy.VisibleIndex = 7;
            // 
            // colTransactionType
            // 
            this.colTransactionType.Caption = "Type";
            this.colTransactionType.ColumnEdit = this.transactionTypeGridLookUpEdit;
            this.colTransactionType.FieldName = "TransactionType";
            this.colTransactionType.Name = "colTransactionType";
            this.colTransactionType.Visible = true;
            this.colTransactionType.VisibleIndex = 1;
            // 
            // transactionTypeGridLookUpEdit
            // 
            this.transactionTypeGridLookUpEdit.AutoHeight = false;
            this.transactionTypeGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.transactionTypeGridLookUpEdit.DataSource = this.transactionTypeBindingSource;
            this.transactionTypeGridLookUpEdit.DisplayMember = "DisplayName";
            this.transactionTypeGridLookUpEdit.Name = "transactionTypeGridLookUpEdit";
            this.transactionTypeGridLookUpEdit.NullText = "";
            this.transactionTypeGridLookUpEdit.ValueMember = "Value";
            // 
            // transactionTypeBindingSource
            // 
            this.transactionTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.TransactionTypeInfo);
            // 
            // colIsReversal
            // 
            this.colIsReversal.FieldName = "IsReversal";
            this.colIsReversal.Name = "colIsReversal";
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colReversesID
            // 
            this.colReversesID.FieldName = "ReversesID";
            this.colReversesID.Name = "colReversesID";
            // 
            // colReversedBy
            // 
            this.colReversedBy.FieldName = "ReversedBy";
            this.colReversedBy.Name = "colReversedBy";
            // 
            // colOriginalDate1
            // 
            this.colOriginalDate1.FieldName = "OriginalDate";
            this.colOriginalDate1.Name = "colOriginalDate1";
            // 
            // colJournalName
            // 
            this.colJournalName.Caption = "Journal Name";
            this.colJournalName.ColumnEdit = this.journalNameLookUpEdit;
            this.colJournalName.FieldName = "JournalID";
            this.colJournalName.Name = "colJournalName";
            this.colJournalName.Visible = true;
            this.colJournalName.VisibleIndex = 8;
            // 
            // journalNameLookUpEdit
            // 
            this.journalNameLookUpEdit.AutoHeight = false;
            this.journalNameLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalNameLookUpEdit.DataSource = this.journalBindingSource;
            this.journalNameLookUpEdit.DisplayMember = "JournalName";
            this.journalNameLookUpEdit.Name = "journalNameLookUpEdit";
            this.journalNameLookUpEdit.NullText = "";
            this.journalNameLookUpEdit.ValueMember = "JournalID";
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Journal);
            // 
            // colStorageID
            // 
            this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
            this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStorageID.Caption = "Attachment";
            this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
            this.colStorageID.FieldName = "StorageID";
            this.colStorageID.MinWidth = 25;
            this.colStorageID.Name = "colStorageID";
            this.colStorageID.Visible = true;
            this.colStorageID.VisibleIndex = 9;
            this.colStorageID.Width = 74;
            // 
            // attachmentItemHyperLinkEdit
            // 
            this.attachmentItemHyperLinkEdit.AutoHeight = false;
            this.attachmentItemHyperLinkEdit.Caption = "Open";
            this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
            this.attachmentItemHyperLinkEdit.SingleClick = true;
            // 
            // accountLookUpEdit
            // 
            this.accountLookUpEdit.AutoHeight = false;
            this.accountLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountLookUpEdit.DataSource = this.accountBindingSource;
            this.accountLookUpEdit.DisplayMember = "AccountName";
            this.accountLookUpEdit.Name = "accountLookUpEdit";
            this.accountLookUpEdit.NullText = "";
            this.accountLookUpEdit.ValueMember = "AccountID";
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // accountCodeLookUpEdit
            // 
            this.accountCodeLookUpEdit.AutoHeight = false;
            this.accountCodeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountCodeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountCode", "Account Code", 77, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.accountCodeLookUpEdit.DataSource = this.accountBindingSource;
            this.accountCodeLookUpEdit.DisplayMember = "AccountCode";
            this.accountCodeLookUpEdit.Name = "accountCodeLookUpEdit";
            this.accountCodeLookUpEdit.ValueMember = "AccountID";
            // 
            // ledgerGridView
            // 
            this.ledgerGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ledgerGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.ledgerGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate1,
            this.colAccountCode1,
            this.colAccountName,
            this.colCredit1,
            this.colDebit1,
            this.colCreatedOn1,
            this.colCreatedBy1,
            this.colCostCentreID1,
            this.colDivision1,
            this.colDescription1,
            this.colOtherEntityName1,
            this.colIsReconciled1,
            this.colPaymentDisplayName1,
            this.colTax1,
            this.colTaxCode1,
            this.colTransactionReference,
            this.colTransactionID1,
            this.colJournalEntryID,
            this.colLastUpdatedBy1,
            this.colLastUpdatedOn1,
            this.colMemo1,
            this.colTransactionType1,
            this.colOriginalDate});
            this.ledgerGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.ledgerGridView.GridControl = this.journalEntriesGridControl;
            this.ledgerGridView.Name = "ledgerGridView";
            this.ledgerGridView.OptionsBehavior.Editable = false;
            this.ledgerGridView.OptionsCustomization.AllowFilter = false;
            this.ledgerGridView.OptionsCustomization.AllowGroup = false;
            this.ledgerGridView.OptionsDetail.AllowZoomDetail = false;
            this.ledgerGridView.OptionsDetail.AutoZoomDetail = true;
            this.ledgerGridView.OptionsDetail.ShowDetailTabs = false;
            this.ledgerGridView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.ledgerGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.ledgerGridView.OptionsFilter.AllowFilterEditor = false;
            this.ledgerGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.ledgerGridView.OptionsFilter.AllowMRUFilterList = false;
            this.ledgerGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.ledgerGridView.OptionsMenu.EnableFooterMenu = false;
            this.ledgerGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.ledgerGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.ledgerGridView.OptionsView.ShowGroupPanel = false;
            this.ledgerGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntryDate1, DevExpress.Data.ColumnSortOrder.Descending)});
            this.ledgerGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.ledgerGridView.DoubleClick += new System.EventHandler(this.ledgerGridView_DoubleClick);
            this.ledgerGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.ledgerGridView_MenuShowing);
            // 
            // colEntryDate1
            // 
            this.colEntryDate1.Caption = "Transaction Date";
            this.colEntryDate1.FieldName = "EntryDate";
            this.colEntryDate1.Name = "colEntryDate1";
            this.colEntryDate1.OptionsColumn.FixedWidth = true;
            this.colEntryDate1.Visible = true;
            this.colEntryDate1.VisibleIndex = 0;
            this.colEntryDate1.Width = 82;
            // 
            // colAccountCode1
            // 
            this.colAccountCode1.FieldName = "AccountCode";
            this.colAccountCode1.Name = "colAccountCode1";
            // 
            // colAccountName
            // 
            this.colAccountName.FieldName = "AccountName";
            this.colAccountName.Name = "colAccountName";
            // 
            // colCredit1
            // 
            this.colCredit1.AppearanceCell.Options.UseTextOptions = true;
            this.colCredit1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCredit1.AppearanceHeader.Options.UseTextOptions = true;
            this.colCredit1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCredit1.DisplayFormat.FormatString = "{0:n2}";
            this.colCredit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCredit1.FieldName = "Credit";
            this.colCredit1.Name = "colCredit1";
            this.colCredit1.OptionsColumn.FixedWidth = true;
            this.colCredit1.Visible = true;
            this.colCredit1.VisibleIndex = 7;
            this.colCredit1.Width = 70;
            // 
            // colDebit1
            // 
            this.colDebit1.AppearanceCell.Options.UseTextOptions = true;
            this.colDebit1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDebit1.AppearanceHeader.Options.UseTextOptions = true;
            this.colDebit1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDebit1.DisplayFormat.FormatString = "{0:n2}";
            this.colDebit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDebit1.FieldName = "Debit";
            this.colDebit1.Name = "colDebit1";
            this.colDebit1.OptionsColumn.FixedWidth = true;
            this.colDebit1.Visible = true;
            this.colDebit1.VisibleIndex = 6;
            this.colDebit1.Width = 70;
            // 
            // colCreatedOn1
            // 
            this.colCreatedOn1.Caption = "Entered On";
            this.colCreatedOn1.FieldName = "CreatedOn";
            this.colCreatedOn1.Name = "colCreatedOn1";
            this.colCreatedOn1.OptionsColumn.FixedWidth = true;
            this.colCreatedOn1.Visible = true;
            this.colCreatedOn1.VisibleIndex = 8;
            this.colCreatedOn1.Width = 100;
            // 
            // colCreatedBy1
            // 
            this.colCreatedBy1.Caption = "Entered By";
            this.colCreatedBy1.FieldName = "CreatedBy";
            this.colCreatedBy1.Name = "colCreatedBy1";
            this.colCreatedBy1.OptionsColumn.FixedWidth = true;
            this.colCreatedBy1.Visible = true;
            this.colCreatedBy1.VisibleIndex = 9;
            this.colCreatedBy1.Width = 100;
            // 
            // colCostCentreID1
            // 
            this.colCostCentreID1.Caption = "Cost Centre";
            this.colCostCentreID1.ColumnEdit = this.costCentreLookUpEdit;
            this.colCostCentreID1.FieldName = "CostCentreID";
            this.colCostCentreID1.Name = "colCostCentreID1";
            this.colCostCentreID1.OptionsColumn.FixedWidth = true;
            this.colCostCentreID1.Visible = true;
            this.colCostCentreID1.VisibleIndex = 2;
            this.colCostCentreID1.Width = 100;
            // 
            // colDivision1
            // 
            this.colDivision1.Caption = "Division";
            this.colDivision1.ColumnEdit = this.divisionNameLookUpEdit;
            this.colDivision1.FieldName = "DivisionID";
            this.colDivision1.Name = "colDivision1";
            this.colDivision1.Visible = true;
            this.colDivision1.VisibleIndex = 10;
            // 
            // colDescription1
            // 
            this.colDescription1.FieldName = "Description";
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.Visible = true;
            this.colDescription1.VisibleIndex = 4;
            this.colDescription1.Width = 117;
            // 
            // colOtherEntityName1
            // 
            this.colOtherEntityName1.Caption = "Other Party";
            this.colOtherEntityName1.FieldName = "OtherEntityName";
            this.colOtherEntityName1.Name = "colOtherEntityName1";
            this.colOtherEntityName1.OptionsColumn.FixedWidth = true;
            this.colOtherEntityName1.Visible = true;
            this.colOtherEntityName1.VisibleIndex = 3;
            this.colOtherEntityName1.Width = 129;
            // 
            // colIsReconciled1
            // 
            this.colIsReconciled1.FieldName = "IsReconciled";
            this.colIsReconciled1.Name = "colIsReconciled1";
            // 
            // colPaymentDisplayName1
            // 
            this.colPaymentDisplayName1.FieldName = "PaymentDisplayName";
            this.colPaymentDisplayName1.Name = "colPaymentDisplayName1";
            this.colPaymentDisplayName1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colTax1
            // 
            this.colTax1.FieldName = "Tax";
            this.colTax1.Name = "colTax1";
            // 
            // colTaxCode1
            // 
            this.colTaxCode1.FieldName = "TaxCode";
            this.colTaxCode1.Name = "colTaxCode1";
            // 
            // colTransactionReference
            // 
            this.colTransactionReference.FieldName = "TransactionReference";
            this.colTransactionReference.Name = "colTransactionReference";
            // 
            // colTransactionID1
            // 
            this.colTransactionID1.FieldName = "TransactionID";
            this.colTransactionID1.Name = "colTransactionID1";
            // 
            // colJournalEntryID
            // 
            this.colJournalEntryID.FieldName = "JournalEntryID";
            this.colJournalEntryID.Name = "colJournalEntryID";
            // 
            // colLastUpdatedBy1
            // 
            this.colLastUpdatedBy1.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy1.Name = "colLastUpdatedBy1";
            // 
            // colLastUpdatedOn1
            // 
            this.colLastUpdatedOn1.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn1.Name = "colLastUpdatedOn1";
            // 
            // colMemo1
            // 
            this.colMemo1.FieldName = "Memo";
            this.colMemo1.Name = "colMemo1";
            this.colMemo1.Visible = true;
            this.colMemo1.VisibleIndex = 5;
            this.colMemo1.Width = 119;
            // 
            // colTransactionType1
            // 
            this.colTransactionType1.Caption = "Type";
            this.colTransactionType1.ColumnEdit = this.transactionTypeGridLookUpEdit;
            this.colTransactionType1.FieldName = "TransactionType";
            this.colTransactionType1.Name = "colTransactionType1";
            this.colTransactionType1.Visible = true;
            this.colTransactionType1.VisibleIndex = 1;
            this.colTransactionType1.Width = 52;
            // 
            // colOriginalDate
            // 
            this.colOriginalDate.FieldName = "OriginalDate";
            this.colOriginalDate.Name = "colOriginalDate";
            this.colOriginalDate.OptionsColumn.FixedWidth = true;
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.journalEntriesGridControl;
            this.gridView1.Name = "gridView1";
            // 
            // journalEntriesBindingSource
            // 
            this.journalEntriesBindingSource.DataSource = this.itemBindingSource;
            // 
            // ribbonControl1
            // 
            // 
            // 
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.officeReceiptBarButtonItem,
            this.officePaymentBarButtonItem,
            this.reverseBarButtonItem,
            this.viewBarButtonItem,
            this.printBarButtonItem,
            this.trustReceiptBarButtonItem,
            this.trustPaymentBarButtonItem,
            this.reloadBarButtonItem,
            this.viewDocumentBarSubItem,
            this.viewInvoiceBarButtonItem,
            this.viewReceiptBarButtonItem,
            this.recordTransactionBarButtonItem,
            this.showDocumentBarButtonItem,
            this.transactionListViewBarButton,
            this.accountSummaryBarButton,
            this.ledgerViewBarButton,
            this.barSubItem1,
            this.suspiciousRibbonButtonItem,
            this.notSuspiciousRibbonButtonItem,
            this.printSelectedBarButton,
            this.printByFilterBarButton});
            this.ribbonControl1.Location = new System.Drawing.Point(3, 26);
            this.ribbonControl1.MaxItemId = 39;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.journalRibbonPage});
            this.ribbonControl1.Size = new System.Drawing.Size(1016, 126);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // officeReceiptBarButtonItem
            // 
            this.officeReceiptBarButtonItem.Caption = "Record Office Receipt";
            this.officeReceiptBarButtonItem.Id = 0;
            this.officeReceiptBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("officeReceiptBarButtonItem.ImageOptions.Image")));
            this.officeReceiptBarButtonItem.Name = "officeReceiptBarButtonItem";
            this.officeReceiptBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.officeReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.officeReceiptBarButtonItem_ItemClick);
            // 
            // officePaymentBarButtonItem
            // 
            this.officePaymentBarButtonItem.Caption = "Record Office Payment";
            this.officePaymentBarButtonItem.Id = 1;
            this.officePaymentBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("officePaymentBarButtonItem.ImageOptions.Image")));
            this.officePaymentBarButtonItem.Name = "officePaymentBarButtonItem";
            this.officePaymentBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.officePaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.officePaymentBarButtonItem_ItemClick);
            // 
            // reverseBarButtonItem
            // 
            this.reverseBarButtonItem.Caption = "Reverse Transaction";
            this.reverseBarButtonItem.Id = 2;
            this.reverseBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("reverseBarButtonItem.ImageOptions.Image")));
            this.reverseBarButtonItem.Name = "reverseBarButtonItem";
            this.reverseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reverseBarButtonItem_ItemClick);
            // 
            // viewBarButtonItem
            // 
            this.viewBarButtonItem.Caption = "View Transaction";
            this.viewBarButtonItem.Id = 3;
            this.viewBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewBarButtonItem.ImageOptions.Image")));
            this.viewBarButtonItem.Name = "viewBarButtonItem";
            this.viewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewBarButtonItem_ItemClick);
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.ActAsDropDown = true;
            this.printBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.printBarButtonItem.Caption = "Print Transactions";
            this.printBarButtonItem.DropDownControl = this.printTransactionsMenu;
            this.printBarButtonItem.Id = 4;
            this.printBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printBarButtonItem.ImageOptions.Image")));
            this.printBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("printBarButtonItem.ImageOptions.LargeImage")));
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButtonItem_ItemClick);
            // 
            // printTransactionsMenu
            // 
            this.printTransactionsMenu.ItemLinks.Add(this.printSelectedBarButton);
            this.printTransactionsMenu.ItemLinks.Add(this.printByFilterBarButton);
            this.printTransactionsMenu.Name = "printTransactionsMenu";
            this.printTransactionsMenu.Ribbon = this.ribbonControl1;
            // 
            // printSelectedBarButton
            // 
            this.printSelectedBarButton.Caption = "Print Selected";
            this.printSelectedBarButton.Id = 37;
            this.printSelectedBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer;
            this.printSelectedBarButton.Name = "printSelectedBarButton";
            this.printSelectedBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printSelectedBarButton_ItemClick);
            // 
            // printByFilterBarButton
            // 
            this.printByFilterBarButton.Caption = "Print Search Results";
            this.printByFilterBarButton.Id = 38;
            this.printByFilterBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer;
            this.printByFilterBarButton.Name = "printByFilterBarButton";
            this.printByFilterBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printByFilterBarButton_ItemClick);
            // 
            // trustReceiptBarButtonItem
            // 
            this.trustReceiptBarButtonItem.Caption = "Record Trust Receipt";
            this.trustReceiptBarButtonItem.Id = 5;
            this.trustReceiptBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("trustReceiptBarButtonItem.ImageOptions.Image")));
            this.trustReceiptBarButtonItem.Name = "trustReceiptBarButtonItem";
            this.trustReceiptBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.trustReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.trustReceiptBarButtonItem_ItemClick);
            // 
            // trustPaymentBarButtonItem
            // 
            this.trustPaymentBarButtonItem.Caption = "Record Trust Payment";
            this.trustPaymentBarButtonItem.Id = 6;
            this.trustPaymentBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("trustPaymentBarButtonItem.ImageOptions.Image")));
            this.trustPaymentBarButtonItem.Name = "trustPaymentBarButtonItem";
            this.trustPaymentBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.trustPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.trustPaymentBarButtonItem_ItemClick);
            // 
            // reloadBarButtonItem
            // 
            this.reloadBarButtonItem.Caption = "Reload Transactions";
            this.reloadBarButtonItem.Id = 8;
            this.reloadBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("reloadBarButtonItem.ImageOptions.Image")));
            this.reloadBarButtonItem.Name = "reloadBarButtonItem";
            this.reloadBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.reloadBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButtonItem_ItemClick);
            // 
            // viewDocumentBarSubItem
            // 
            this.viewDocumentBarSubItem.Caption = "View Document";
            this.viewDocumentBarSubItem.Id = 12;
            this.viewDocumentBarSubItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewDocumentBarSubItem.ImageOptions.Image")));
            this.viewDocumentBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.viewInvoiceBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.viewReceiptBarButtonItem)});
            this.viewDocumentBarSubItem.Name = "viewDocumentBarSubItem";
            this.viewDocumentBarSubItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // viewInvoiceBarButtonItem
            // 
            this.viewInvoiceBarButtonItem.Caption = "View Invoice";
            this.viewInvoiceBarButtonItem.Id = 13;
            this.viewInvoiceBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewInvoiceBarButtonItem.ImageOptions.Image")));
            this.viewInvoiceBarButtonItem.Name = "viewInvoiceBarButtonItem";
            // 
            // viewReceiptBarButtonItem
            // 
            this.viewReceiptBarButtonItem.Caption = "View Receipt";
            this.viewReceiptBarButtonItem.Id = 14;
            this.viewReceiptBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewReceiptBarButtonItem.ImageOptions.Image")));
            this.viewReceiptBarButtonItem.Name = "viewReceiptBarButtonItem";
            // 
            // recordTransactionBarButtonItem
            // 
            this.recordTransactionBarButtonItem.Caption = "Record Transaction";
            this.recordTransactionBarButtonItem.Id = 15;
            this.recordTransactionBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("recordTransactionBarButtonItem.ImageOptions.Image")));
            this.recordTransactionBarButtonItem.Name = "recordTransactionBarButtonItem";
            this.recordTransactionBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.recordTransactionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordTransactionBarButtonItem_ItemClick);
            // 
            // showDocumentBarButtonItem
            // 
            this.showDocumentBarButtonItem.Caption = "Print Document";
            this.showDocumentBarButtonItem.Id = 16;
            this.showDocumentBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("showDocumentBarButtonItem.ImageOptions.Image")));
            this.showDocumentBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("showDocumentBarButtonItem.ImageOptions.LargeImage")));
            this.showDocumentBarButtonItem.Name = "showDocumentBarButtonItem";
            this.showDocumentBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.showDocumentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.showDocumentBarButtonItem_ItemClick);
            // 
            // transactionListViewBarButton
            // 
            this.transactionListViewBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.transactionListViewBarButton.Caption = "Transaction List";
            this.transactionListViewBarButton.Down = true;
            this.transactionListViewBarButton.GroupIndex = 1;
            this.transactionListViewBarButton.Id = 20;
            this.transactionListViewBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("transactionListViewBarButton.ImageOptions.Image")));
            this.transactionListViewBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("transactionListViewBarButton.ImageOptions.LargeImage")));
            this.transactionListViewBarButton.Name = "transactionListViewBarButton";
            this.transactionListViewBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.transactionListViewBarButton.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.journalViewButton_DownChanged);
            // 
            // accountSummaryBarButton
            // 
            this.accountSummaryBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.accountSummaryBarButton.Caption = "Account Summary";
            this.accountSummaryBarButton.GroupIndex = 1;
            this.accountSummaryBarButton.Id = 21;
            this.accountSummaryBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("accountSummaryBarButton.ImageOptions.Image")));
            this.accountSummaryBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("accountSummaryBarButton.ImageOptions.LargeImage")));
            this.accountSummaryBarButton.Name = "accountSummaryBarButton";
            this.accountSummaryBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.accountSummaryBarButton.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.journalViewButton_DownChanged);
            // 
            // ledgerViewBarButton
            // 
            this.ledgerViewBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.ledgerViewBarButton.Caption = "Ledger View";
            this.ledgerViewBarButton.GroupIndex = 1;
            this.ledgerViewBarButton.Id = 22;
            this.ledgerViewBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ledgerViewBarButton.ImageOptions.Image")));
            this.ledgerViewBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ledgerViewBarButton.ImageOptions.LargeImage")));
            this.ledgerViewBarButton.Name = "ledgerViewBarButton";
            this.ledgerViewBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.ledgerViewBarButton.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.journalViewButton_DownChanged);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Mark As";
            this.barSubItem1.Id = 23;
            this.barSubItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barSubItem1.ImageOptions.Image")));
            this.barSubItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barSubItem1.ImageOptions.LargeImage")));
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.suspiciousRibbonButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.notSuspiciousRibbonButtonItem)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // suspiciousRibbonButtonItem
            // 
            this.suspiciousRibbonButtonItem.Caption = "Mark As Suspicious";
            this.suspiciousRibbonButtonItem.Id = 34;
            this.suspiciousRibbonButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("suspiciousRibbonButtonItem.ImageOptions.Image")));
            this.suspiciousRibbonButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("suspiciousRibbonButtonItem.ImageOptions.LargeImage")));
            this.suspiciousRibbonButtonItem.Name = "suspiciousRibbonButtonItem";
            this.suspiciousRibbonButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.suspiciousRibbonButtonItem_ItemClick);
            // 
            // notSuspiciousRibbonButtonItem
            // 
            this.notSuspiciousRibbonButtonItem.Caption = "Mark As Not Suspicious";
            this.notSuspiciousRibbonButtonItem.Id = 35;
            this.notSuspiciousRibbonButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("notSuspiciousRibbonButtonItem.ImageOptions.Image")));
            this.notSuspiciousRibbonButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("notSuspiciousRibbonButtonItem.ImageOptions.LargeImage")));
            this.notSuspiciousRibbonButtonItem.Name = "notSuspiciousRibbonButtonItem";
            this.notSuspiciousRibbonButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.notSuspiciousRibbonButtonItem_ItemClick);
            // 
            // journalRibbonPage
            // 
            this.journalRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup,
            this.trustRibbonPageGroup,
            this.officeRibbonPageGroup,
            this.markAsRibbonGroup});
            this.journalRibbonPage.Name = "journalRibbonPage";
            this.journalRibbonPage.Text = "Journal Viewer";
            // 
            // supplierRibbonPageGroup
            // 
            this.supplierRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.supplierRibbonPageGroup.ItemLinks.Add(this.transactionListViewBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.accountSummaryBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.ledgerViewBarButton);
            this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            this.supplierRibbonPageGroup.Text = "Journal Views";
            // 
            // trustRibbonPageGroup
            // 
            this.trustRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.trustRibbonPageGroup.ItemLinks.Add(this.trustReceiptBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.trustPaymentBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.recordTransactionBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.viewBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.showDocumentBarButtonItem);
            this.trustRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
            this.trustRibbonPageGroup.Name = "trustRibbonPageGroup";
            this.trustRibbonPageGroup.Text = "Trust Journal";
            this.trustRibbonPageGroup.Visible = false;
            // 
            // officeRibbonPageGroup
            // 
            this.officeRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.officeRibbonPageGroup.ItemLinks.Add(this.officeReceiptBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.officePaymentBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.recordTransactionBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.viewBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.showDocumentBarButtonItem);
            this.officeRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
            this.officeRibbonPageGroup.Name = "officeRibbonPageGroup";
            this.officeRibbonPageGroup.Text = "Office Journal";
            this.officeRibbonPageGroup.Visible = false;
            // 
            // markAsRibbonGroup
            // 
            this.markAsRibbonGroup.Enabled = false;
            this.markAsRibbonGroup.ItemLinks.Add(this.suspiciousRibbonButtonItem);
            this.markAsRibbonGroup.ItemLinks.Add(this.notSuspiciousRibbonButtonItem);
            this.markAsRibbonGroup.Name = "markAsRibbonGroup";
            this.markAsRibbonGroup.Text = "Mark As";
            this.markAsRibbonGroup.Visible = false;
            // 
            // accountSummaryBindingSource
            // 
            this.accountSummaryBindingSource.DataSource = typeof(UIAccountCategoryInfo);
            // 
            // ledgerBalanceTextEdit
            // 
            this.ledgerBalanceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ledgerBalanceTextEdit.Location = new System.Drawing.Point(892, 6);
            this.ledgerBalanceTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.ledgerBalanceTextEdit.Name = "ledgerBalanceTextEdit";
            this.ledgerBalanceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.ledgerBalanceTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ledgerBalanceTextEdit.Properties.NullText = "-";
            this.ledgerBalanceTextEdit.Properties.ReadOnly = true;
            this.ledgerBalanceTextEdit.Size = new System.Drawing.Size(118, 20);
            this.ledgerBalanceTextEdit.TabIndex = 79;
            this.ledgerBalanceTextEdit.Visible = false;
            // 
            // ledgerBalanceLabel
            // 
            this.ledgerBalanceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ledgerBalanceLabel.AutoSize = true;
            this.ledgerBalanceLabel.Location = new System.Drawing.Point(714, 9);
            this.ledgerBalanceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ledgerBalanceLabel.Name = "ledgerBalanceLabel";
            this.ledgerBalanceLabel.Size = new System.Drawing.Size(170, 13);
            this.ledgerBalanceLabel.TabIndex = 80;
            this.ledgerBalanceLabel.Text = "Ledger Balance as at 01/01/1900:";
            this.ledgerBalanceLabel.Visible = false;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.ledgerBalanceTextEdit);
            this.panelControl1.Controls.Add(this.ledgerBalanceLabel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 362);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1016, 32);
            this.panelControl1.TabIndex = 9;
            // 
            // accountSummaryTreeList
            // 
            this.accountSummaryTreeList.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.accountSummaryTreeList.Appearance.EvenRow.Options.UseBackColor = true;
            this.accountSummaryTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCategoryID,
            this.colAccountID1,
            this.colAccountCode,
            this.colName,
            this.colBalance1,
            this.colAvailableBalance});
            this.accountSummaryTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.accountSummaryTreeList.DataSource = this.accountSummaryBindingSource;
            this.accountSummaryTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountSummaryTreeList.KeyFieldName = "UniqueID";
            this.accountSummaryTreeList.Location = new System.Drawing.Point(0, 0);
            this.accountSummaryTreeList.Name = "accountSummaryTreeList";
            this.accountSummaryTreeList.OptionsBehavior.Editable = false;
            this.accountSummaryTreeList.OptionsMenu.EnableNodeMenu = false;
            this.accountSummaryTreeList.OptionsView.EnableAppearanceEvenRow = true;
            this.accountSummaryTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.decimalTextEdit});
            this.accountSummaryTreeList.Size = new System.Drawing.Size(1014, 357);
            this.accountSummaryTreeList.TabIndex = 3;
            this.accountSummaryTreeList.DoubleClick += new System.EventHandler(this.accountSummaryTreeList_DoubleClick);
            // 
            // colCategoryID
            // 
            this.colCategoryID.FieldName = "CategoryID";
            this.colCategoryID.Name = "colCategoryID";
            this.colCategoryID.Width = 48;
            // 
            // colAccountID1
            // 
            this.colAccountID1.FieldName = "AccountID";
            this.colAccountID1.Name = "colAccountID1";
            this.colAccountID1.Width = 48;
            // 
            // colAccountCode
            // 
            this.colAccountCode.FieldName = "AccountCode";
            this.colAccountCode.Name = "colAccountCode";
            this.colAccountCode.Visible = true;
            this.colAccountCode.VisibleIndex = 1;
            this.colAccountCode.Width = 108;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 603;
            // 
            // colBalance1
            // 
            this.colBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance1.Caption = "Balance";
            this.colBalance1.FieldName = "Balance";
            this.colBalance1.Format.FormatString = "n2";
            this.colBalance1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance1.Name = "colBalance1";
            this.colBalance1.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
            this.colBalance1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colBalance1.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.Sum;
            this.colBalance1.SummaryFooterStrFormat = "{0:n2}";
            this.colBalance1.Visible = true;
            this.colBalance1.VisibleIndex = 2;
            this.colBalance1.Width = 140;
            // 
            // colAvailableBalance
            // 
            this.colAvailableBalance.Caption = "Clear Balance";
            this.colAvailableBalance.FieldName = "AvailableBalance";
            this.colAvailableBalance.Format.FormatString = "n2";
            this.colAvailableBalance.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAvailableBalance.Name = "colAvailableBalance";
            this.colAvailableBalance.Visible = true;
            this.colAvailableBalance.VisibleIndex = 3;
            this.colAvailableBalance.Width = 141;
            // 
            // decimalTextEdit
            // 
            this.decimalTextEdit.AutoHeight = false;
            this.decimalTextEdit.DisplayFormat.FormatString = "n2";
            this.decimalTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.decimalTextEdit.Name = "decimalTextEdit";
            this.decimalTextEdit.NullText = "-";
            // 
            // contextPopupMenu
            // 
            this.contextPopupMenu.ItemLinks.Add(this.showDocumentBarButtonItem);
            this.contextPopupMenu.ItemLinks.Add(this.viewBarButtonItem);
            this.contextPopupMenu.Name = "contextPopupMenu";
            this.contextPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // TransactionListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ribbonControl1);
            this.Name = "TransactionListView";
            this.Size = new System.Drawing.Size(1022, 578);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.ribbonControl1, 0);
            this.Controls.SetChildIndex(this.contextualRibbonControl, 0);
            this.Controls.SetChildIndex(this.entityListPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntriesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionNameLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisonNameBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.isReconciledGridCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntriesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeGridLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalNameLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCodeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printTransactionsMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountSummaryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerBalanceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountSummaryTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem officeReceiptBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem officePaymentBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem reverseBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem viewBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem trustReceiptBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem trustPaymentBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem reloadBarButtonItem;
        private DevExpress.XtraBars.BarSubItem viewDocumentBarSubItem;
        private DevExpress.XtraBars.BarButtonItem viewInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem viewReceiptBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem recordTransactionBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem showDocumentBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem unmatchTransactionBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage journalRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup trustRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup officeRibbonPageGroup;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private System.Windows.Forms.BindingSource transactionTypeBindingSource;
        private System.Windows.Forms.BindingSource taxCodesBindingSource;
        private System.Windows.Forms.BindingSource accountSummaryBindingSource;
        /// <summary>
        /// Check button in view group 1. Its Down state picks transaction list mode in ReloadData,
        /// OnPerformSearch and journalViewButton_DownChanged.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem transactionListViewBarButton;
        private DevExpress.XtraBars.BarButtonItem accountSummaryBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        /// <summary>
        /// Check button for ledger mode. Code sets Down on it to switch views, which runs the
        /// shared DownChanged handler.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem ledgerViewBarButton;
        private System.Windows.Forms.BindingSource journalEntriesBindingSource;
        /// <summary>
        /// Read-only closing balance box, visible only in ledger mode. It shows "-" until
        /// OnUpdateBalanceData sets a value.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit ledgerBalanceTextEdit;
        private System.Windows.Forms.Label ledgerBalanceLabel;
        /// <summary>
        /// Single grid control that swaps its MainView between transactionsGridView and
        /// ledgerGridView. journalEntriesGridView is its detail level through the JournalEntries
        /// relation.
        /// </summary>
        private DevExpress.XtraGrid.GridControl journalEntriesGridControl;
        /// <summary>
        /// Detail view listing the journal entries under a transaction row. OnSaveSettings saves
        /// its layout and SetContext restores it.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView journalEntriesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountID2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit accountCodeLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit accountLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colCostCentreID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit costCentreLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colDivision;
        private DevExpress.XtraGrid.Columns.GridColumn colMemo;
        private DevExpress.XtraGrid.Columns.GridColumn colDebit;
        private DevExpress.XtraGrid.Columns.GridColumn colCredit;
        private DevExpress.XtraGrid.Columns.GridColumn colTax;
        private DevExpress.XtraGrid.Columns.GridColumn colIsReconciled;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit isReconciledGridCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit taxCodeLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colReconciliationDate;
        /// <summary>
        /// Main transaction list view. It is also the base class's item view, and several handlers
        /// read its selection whichever view is active.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView transactionsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityName;
        private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionID;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentDisplayName;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionType;
        private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit transactionTypeGridLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colIsReversal;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colReversesID;
        private DevExpress.XtraGrid.Columns.GridColumn colReversedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalDate1;
        /// <summary>
        /// Ledger view of journal entries. Its rows map back to their transactions through each
        /// entry's Transaction property.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView ledgerGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountCode1;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountName;
        private DevExpress.XtraGrid.Columns.GridColumn colCredit1;
        private DevExpress.XtraGrid.Columns.GridColumn colDebit1;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn1;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy1;
        private DevExpress.XtraGrid.Columns.GridColumn colCostCentreID1;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription1;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityName1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsReconciled1;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentDisplayName1;
        private DevExpress.XtraGrid.Columns.GridColumn colTax1;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCode1;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionReference;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionID1;
        private DevExpress.XtraGrid.Columns.GridColumn colJournalEntryID;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy1;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn1;
        private DevExpress.XtraGrid.Columns.GridColumn colMemo1;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionType1;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalDate;
        /// <summary>
        /// Account summary tree, shown only in account summary mode. Double-clicking a row opens
        /// the ledger for that account.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList accountSummaryTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCategoryID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAccountID1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAccountCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBalance1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAvailableBalance;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit decimalTextEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colJournalName;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit journalNameLookUpEdit;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup markAsRibbonGroup;
        private DevExpress.XtraBars.BarButtonItem suspiciousRibbonButtonItem;
        private DevExpress.XtraBars.BarButtonItem notSuspiciousRibbonButtonItem;
        /// <summary>
        /// Template holding the items copied into each grid context menu. addContextMenuItems
        /// rebuilds it.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu contextPopupMenu;
        /// <summary>
        /// Link editor for the attachment column. It raises OpenAttachment, which OnLoad forwards
        /// to the presenter.
        /// </summary>
        private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colDivision1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit divisionNameLookUpEdit;
        private System.Windows.Forms.BindingSource divisonNameBindingSource;
        private DevExpress.XtraBars.BarItemLink showDocumentBarButtonItemLink;
        private DevExpress.XtraBars.BarItemLink viewBarButtonItemLink;
        /// <summary>
        /// Dropdown behind the print button in transaction list mode, offering print-selected and
        /// print-search-results.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu printTransactionsMenu;
        private DevExpress.XtraBars.BarButtonItem printSelectedBarButton;
        private DevExpress.XtraBars.BarButtonItem printByFilterBarButton;

	#endregion
    }
}
