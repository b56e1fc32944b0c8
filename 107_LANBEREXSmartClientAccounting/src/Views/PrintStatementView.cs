/*
 * Lets the user pick client account summaries from a paged search grid into a selection grid and
 * turns the chosen clients into statement reports for batch distribution or preview. The presenter
 * runs searches and pushes results back through UpdateSearchResults and UpdateSelectedList; the
 * view keeps the selected list as a shared, mutable collection that selection commits and
 * context-matter searches edit in place. In select-all mode the selection grid is bypassed, and
 * DistributableItems asks the presenter for its items instead. Grid layouts round-trip through
 * PrintStatementViewConfig, which OnApplySettings must load before OnLoad calls RestoreLayout.
 * Invoice detail rows share a popup menu and double-click handler that resolve the invoice through
 * the parent client's Invoices list.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using PageInfo = LANBEREX.Infrastructure.Interface.PageInfo;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Forms;

    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Library.Constants;
    using LANBEREX.SmartClient.Infrastructure.Library.UI;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.WebService.ServiceContracts;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


    using DevExpress.XtraGrid.Views.Base;

    [SmartPart]
    public partial class PrintStatementView : ItemListView, ISelectClientView, IBatchReportTaskView, IRibbonTabPageView
    {
        private PrintStatementViewPresenter _presenter;
        private PrintStatementSearchBarView searchView;
        /// <summary>
        /// Set only when the work item carries a context matter; while set, every search is limited
        /// to that matter and the view works on one client.
        /// </summary>
        private FormattedMatter _contextMatter;
        private PrintStatementViewConfig config;
        /// <summary>
        /// Name of the invoice grid whose popup menu opened last, so the menu handlers know which
        /// binding source holds the parent client.
        /// </summary>
        private string currentGrid = "";
        private bool _SelectAll;
        /// <summary>
        /// The same list instance the presenter passes in; Add and Clear here change the
        /// presenter's selection directly.
        /// </summary>
        private IList<UIClientAccountSummary> selectedClients;
        private IList<UIClientAccountSummary> searchResults;

	    /// <summary>
	    /// Data-source index of the focused or right-clicked invoice row, used as an index into the
	    /// parent client's Invoices list.
	    /// </summary>
	    private int selectedMatterindex;

		public PrintStatementView()
        {
            this.InitializeComponent();

            // Replaces the credits column's designer format with the resource format string.
            this.gridColumn3.DisplayFormat.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive;
        }

        [CreateNew]
        public PrintStatementViewPresenter Presenter
        {
            set
            {
                this._presenter = value;

                // The presenter needs the back reference before any search result can be pushed to
                // the view.
                this._presenter.View = this;
                // Created through the work item's SmartParts so it belongs to the same work item
                // as the presenter.
                this.searchView = this._presenter.WorkItem.SmartParts.AddNew<PrintStatementSearchBarView>();
                this.searchView.HideKeywordPanel = true;
                this.SearchBar = this.searchView;

                // Tells the base list view which grids hold search results and selections for its
                // select and deselect commands.
                this.ItemXtraGridView = clientGridView;
                this.SelectionXtraGridView = selectedClientGridView;

                this.ListViewMode = ListViewModes.SelectMany;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this._presenter.OnViewReady();

            // When a matter is placed in the work item under this key, the search bar is given
            // that matter and a search runs at once, so the view opens already filtered.
            if (WorkItem.Items["item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextMatter"] != null)
            {
                _contextMatter = (FormattedMatter)WorkItem.Items["item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextMatter"];
                this.searchView.SetContext(null, _contextMatter);
                this.SearchBar.PerformSearch();
            }
            if (!DesignMode)
            {
                _presenter.OnViewReady();

                // Needs config to be non-null, which OnApplySettings guarantees by falling back to
                // a new config.
                RestoreLayout();
            }
        }

        /// <summary>
        /// Restores each of the four grids independently; an empty try/catch means an unreadable
        /// stored layout leaves that grid with its designer layout and does not stop the others.
        /// </summary>
        private void RestoreLayout()
        {
            if (config.SearchViewLayout != null)
            {
                try
                {
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(config.SearchViewLayout);
                    clientGridView.RestoreLayoutFromStream(stream);

                    // A saved layout may have the Selected column visible; select-all mode always
                    // starts off, so the column is hidden again.
                    colIsSelected.Visible = false;
                }
                catch { }
            }

            if (config.InvoiceSearchViewLayout != null)
            {
                try
                {
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(config.InvoiceSearchViewLayout);
                    invoiceGridView.RestoreLayoutFromStream(stream);
                }
                catch { }
            }

            if (config.SelectionViewLayout != null)
            {
                try
                {
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(config.SelectionViewLayout);
                    selectedClientGridView.RestoreLayoutFromStream(stream);

                }
                catch { }
            }

            if (config.InvoiceSelectionViewLayout != null)
            {
                try
                {
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(config.InvoiceSelectionViewLayout);
                    selectedInvoiceGridView.RestoreLayoutFromStream(stream);
                }
                catch { }
            }
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            PrintStatementSearchCriteria critera = (PrintStatementSearchCriteria)e.SearchCriteria;
            if (_contextMatter != null)
            {
                // Overwrites any matter on the criteria so a context view never searches outside
                // its matter.
                critera.MatterID = _contextMatter.MatterID;
            }
            this._presenter.FindClientStatements(critera, e.PageInfo);
        }

        void ISelectClientView.UpdateSearchResults(IPagedList<UIClientAccountSummary> searchResults)
        {
            this.searchResults = searchResults;

            this.itemBindingSource.DataSource = searchResults;

            // Page index, size and totals come from the paged list before any rows are removed
            // below, so the counts reflect the server result.
            this.SetPageInfo(new PageInfo(searchResults.PageIndex, searchResults.PageSize), searchResults.Count, searchResults.TotalCount);

            xtraTabControl1.SelectedTabPage = searchTabPage;

            // ToArray snapshots the matches before removal so the list is not changed while
            // enumerated. Example: results A, B, C with B already selected leaves A and C in the
            // search grid.
            if (_contextMatter == null && selectedClients != null)
            {
                //Do not want clients to be appear in both search and select list
                foreach (var client in searchResults.Where(c => selectedClients.Any(sc => sc.Client.ClientID == c.Client.ClientID)).ToArray())
                {
                    searchResults.Remove(client);
                }
            }

            if (_contextMatter != null)
            {
                searchTabPage.PageVisible = false;
                xtraTabControl1.SelectedTabPage = selectedTabPage;
                // searchTabPage was just hidden, so this always evaluates to False and the tab
                // header disappears.
                xtraTabControl1.ShowTabHeader = selectedTabPage.PageVisible && searchTabPage.PageVisible ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;

                if (selectedClients != null)
                {
                    // In context mode the selection is replaced with only the first result; an
                    // empty result leaves the selection empty.
                    selectedClients.Clear();

                    if (searchResults.Count > 0)
                    {
                        selectedClients.Add(searchResults.First());
                    }
                }
            }

            PrintStatementSearchCriteria criteria = (PrintStatementSearchCriteria)this.searchView.SearchCriteria;

            // Expects at least three ascending boundaries. Example: {30, 60, 90} gives "30-59
            // days", "60-89 days" and "90+ days" on both grids' aging columns.
            if (criteria.AgingPeriods != null)
            {
                int ageP1 = criteria.AgingPeriods[0];
                int ageP2 = criteria.AgingPeriods[1];
                int ageP3 = criteria.AgingPeriods[2];

                this.colCurrent.Caption = "Current";
                this.colOverThirtyDays.Caption = this.gridColumn6.Caption = String.Format("{0}-{1} days", ageP1, ageP2 - 1);
                this.colOverSixtyDays.Caption = this.gridColumn7.Caption = string.Format("{0}-{1} days", ageP2, ageP3 - 1);
                this.colOverNinetyDays.Caption = this.gridColumn8.Caption = string.Format("{0}+ days", ageP3);
            }
        }

        void ISelectClientView.UpdateSelectedList(IList<UIClientAccountSummary> selectedClients)
        {
            // Kept by reference; later commits add to this list and the binding source shows the
            // change.
            this.selectedClients = selectedClients;
            this.selectionBindingSource.DataSource = selectedClients;
        }

        public IEnumerable<IDistributableItem> DistributableItems
        {
            get
            {
                // In select-all mode items come from the presenter rather than the selection grid;
                // otherwise a snapshot of the selected clients is returned.
                if (_SelectAll)
                {
                    return _presenter.FindMatters();
                }
                else
                {
                    return selectedClients.Cast<IDistributableItem>().ToList();
                }


            }
        }

        public IDictionary<string, object> DistributionOptions
        {
            // A single entry whose key and value are both plain strings naming the distributable
            // item type.
            get { return new Dictionary<string, object>() { { "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement" } }; }
        }

        void IBatchReportTaskView.Process(IDistributableItem item)
        {
            // Batch processing may call this from another thread, so the tab switch is marshalled
            // onto the UI thread; the report work below stays on the calling thread.
            if (this.InvokeRequired) ///this should allow items to be 'generated' on another window.
            {
                this.Invoke(new Action(() => { xtraTabControl1.SelectedTabPage = selectedTabPage; }));
            }
            var selectedItem = (UIClientAccountSummary)item;

            // The generated report is attached to the item, where the batch task picks it up.
            var xtraReport = _presenter.Process(selectedItem, false); //do not show preview while processing batch items

            item.Distributable = xtraReport;
        }

        /// <summary>
        /// Does nothing when no row is selected in the active tab.
        /// </summary>
        void IBatchReportTaskView.Preview()
        {
            if (PreviewItem != null)
            {
                var selectedItem = (UIClientAccountSummary)PreviewItem;
                var xtraReport = _presenter.Process(selectedItem, true); // show preview

                // The preview title combines today's date in yyyy-MM-dd form with the client's
                // full name in brackets.
                _presenter.PrintingService.ShowPrintPreview(string.Format("Statement-{0}-[{1}]", DateTime.Today.ToString("yyyy-MM-dd"), selectedItem.FullName), xtraReport);
            }
        }

        private IDistributableItem PreviewItem
        {
            get
            {
                var selectedTab = xtraTabControl1.SelectedTabPage;

                // The grid is chosen from the visible tab, so preview follows whichever list the
                // user is looking at.
                var gridView = (selectedTab.Equals(searchTabPage)) ? clientGridView : selectedClientGridView;

                var selectedItems =
                    gridView.GetSelectedRows().Select(handle => (UIClientAccountSummary)gridView.GetRow(handle)).ToArray();

                // Only the first selected row is previewed, even when several are selected.
                if (selectedItems.Count() <= 0) return null;

                IDistributableItem selectedItem = selectedItems.First();

                return selectedItem;
            }
        }

        DevExpress.XtraBars.BarCheckItem IRibbonTabPageView.TabBarItem
        {
            // The ribbon check item that represents this view's tab page.
            get { return statementBarCheckItem; }
        }

        void IRibbonTabPageView.OnPageActivate()
        {
        }

        void IRibbonTabPageView.OnPageDeactivate()
        {
        }

        void IRibbonTabPageView.OnPageLoad()
        {
        }

        protected override void OnApplySettings()
        {
            this.config = this.GetViewConfig<PrintStatementViewConfig>();

            // A missing stored config gives a fresh one whose layout arrays are null, so
            // RestoreLayout skips every grid.
            if (this.config == null)
            {
                this.config = new PrintStatementViewConfig();
            }
        }

        protected override void OnSaveSettings()
        {
            // Each grid is saved to its own stream and converted to a byte array, matching the
            // four fields RestoreLayout reads back.
            System.IO.MemoryStream searchLayoutStream = new System.IO.MemoryStream();
            clientGridView.SaveLayoutToStream(searchLayoutStream);

            System.IO.MemoryStream invoiceSearchLayoutStream = new System.IO.MemoryStream();
            invoiceGridView.SaveLayoutToStream(invoiceSearchLayoutStream);

            System.IO.MemoryStream selectionLayoutStream = new System.IO.MemoryStream();
            selectedClientGridView.SaveLayoutToStream(selectionLayoutStream);

            System.IO.MemoryStream invoiceSelectionLayoutStream = new System.IO.MemoryStream();
            selectedInvoiceGridView.SaveLayoutToStream(invoiceSelectionLayoutStream);

            config.SearchViewLayout = searchLayoutStream.ToArray();
            config.InvoiceSearchViewLayout = invoiceSearchLayoutStream.ToArray();
            config.SelectionViewLayout = selectionLayoutStream.ToArray();
            config.InvoiceSelectionViewLayout = invoiceSelectionLayoutStream.ToArray();

            this.SaveViewConfig<PrintStatementViewConfig>(this.config);
        }

        //determine what row that was when pop up shows
        void InvoiceGridView_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            // For a detail view the data-source index is the position within the expanded client's
            // Invoices list, which the double-click handler relies on.
            selectedMatterindex = (sender as GridView).GetDataSourceRowIndex(e.FocusedRowHandle);
        }

        void InvoiceGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Records which grid raised the menu before showing it; the menu items read
            // currentGrid and selectedMatterindex when clicked.
            currentGrid = ((GridView)(sender as GridView)).Name;
            // Uses the row under the mouse, so right-clicking an unfocused invoice still targets
            // that invoice.
            selectedMatterindex = (sender as GridView).GetDataSourceRowIndex(e.HitInfo.RowHandle);
            selectedInvoicePopupMenu.ShowPopup(Control.MousePosition);
        }

        void InvoiceGridView_DoubleClick(object sender, EventArgs e)
        {
            long invoiceID = 0;

            // The grid's Name picks which binding source supplies the parent client whose Invoices
            // list selectedMatterindex indexes.
            if (((GridView)(sender as GridView)).Name.Equals("selectedInvoiceGridView"))
            {
                invoiceID = (this.selectionBindingSource.Current as UIClientAccountSummary).Invoices[selectedMatterindex].InvoiceID;
            }
            else
            {
                invoiceID = (this.itemBindingSource.Current as UIClientAccountSummary).Invoices[selectedMatterindex].InvoiceID;
            }

            // The invoice is printed under the parent work item rather than this view's own work
            // item.
            _presenter.PrintInvoice(invoiceID, _presenter.WorkItem.Parent );
        }

        private void OpenMatterBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            long matterID = 0;

            // Same grid choice as the double-click handler, but from the name stored when the
            // popup opened.
            if (currentGrid.Equals("selectedInvoiceGridView"))
            {
                matterID = (this.selectionBindingSource.Current as UIClientAccountSummary).Invoices[selectedMatterindex].MatterID;
            }
            else
            {
                matterID = (this.itemBindingSource.Current as UIClientAccountSummary).Invoices[selectedMatterindex].MatterID;
            }

            // Opens the matter under the parent work item, so it opens outside this view's work
            // item.
            _presenter.OpenMatter(matterID, _presenter.WorkItem.Parent);
        }

        private void PrintBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            long invoiceID = 0;

            if (currentGrid.Equals("selectedInvoiceGridView"))
            {
                invoiceID = (this.selectionBindingSource.Current as UIClientAccountSummary).Invoices[selectedMatterindex].InvoiceID;
            }
            else
            {
                invoiceID = (this.itemBindingSource.Current as UIClientAccountSummary).Invoices[selectedMatterindex].InvoiceID;
            }

            _presenter.PrintInvoice(invoiceID, _presenter.WorkItem.Parent);
        }

        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            // In select-all mode committing moves nothing, since DistributableItems ignores the
            // selection list then.
            if (!_SelectAll)
            {
                foreach (UIClientAccountSummary client in e.SelectedItems.Cast<UIClientAccountSummary>())
                {
                    // The highlighted rows leave the search grid and each committed client is
                    // appended to the shared selection list, keeping a client in only one of the
                    // two grids.
                    clientGridView.DeleteSelectedRows(); // Remove selected items from list of clients
                    selectedClients.Add(client);         // Add to list of clients to print statements for.  (will be in left view)
                }
            }
        }

        protected override void OnItemDeselect(SelectEventArgs e)
        {
            if (!_SelectAll)
            {
                foreach (UIClientAccountSummary client in e.SelectedItems.Cast<UIClientAccountSummary>())
                {
                    // Removes the highlighted rows from the selection grid for each deselected
                    // client.
                    selectedClientGridView.DeleteSelectedRows(); // selected items are already added to original list of clients search result.
                }
            }
        }

        private void selectAllSimpleButton_Click(object sender, EventArgs e)
        {
            // A toggle; every click flips between selecting everything and the normal pick list.
            _SelectAll = !_SelectAll;

            // While select-all is on, the selection tab and the select and deselect commands are
            // disabled so the pick list cannot change.
            selectedTabPage.PageEnabled = !_SelectAll;

            EnableSelectButton = !_SelectAll;
            EnableDeselectButton = !_SelectAll;

            if (_SelectAll)
            {
                selectAllSimpleButton.Text = "Deselect All";
                xtraTabControl1.SelectedTabPage = searchTabPage;

                colIsSelected.Visible = true;
                colIsSelected.VisibleIndex = 0;
                // Alpha 255 makes the RGB value from the hex constant fully opaque for the
                // Selected column's cells.
                colIsSelected.AppearanceCell.BackColor =
                    Color.FromArgb(255, Color.FromArgb(0xc5e2a0));

                SetFilterDescription("all items selected.");
            }
            else
            {
                selectAllSimpleButton.Text = "Select All";
                colIsSelected.Visible = false;

                SetFilterDescription("0 items selected.");
            }

            // Forces the client grid to redraw with the new column visibility and colour.
            clientGridView.LayoutChanged();
        }

        public void LoadCriteria(string criteria)
        {

        }

        public string GetCriteria()
        {
            // Serializes the search bar's current criteria into a string.
            return SerializationUtils.GetString(((PrintStatementSearchCriteria)base.SearchBar.SearchCriteria));
        }

        /// <summary>
        /// Report identifier and display name exposed to the batch report task.
        /// </summary>
        public string ReportName => "report://LANBEREX.SmartClient.Accounting/ClientStatement";
        public string ReportDisplayName => "Client Statement";
    }

}
