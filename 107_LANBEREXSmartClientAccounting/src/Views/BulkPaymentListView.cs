/*
 * Shows disbursement sets found by a search in one grid and lets the user move sets into a second
 * "selected" grid. The injected presenter runs the search, and `OnUpdateData` receives the
 * results, binding `_results` to the search grid and a fresh `_selection` to the selected grid.
 * Commit, deselect and the Select All button each move sets by adding them to the other list and
 * then deleting the selected rows from the source view. `OnLoad` reads `_userConfig`, so
 * `OnApplySettings` must have set it first. Grid layouts saved in `OnSaveSettings` are restored on
 * the next load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Common.Logging;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using DevExpress.XtraSpellChecker.Parser;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class BulkPaymentListView : ItemListView
    {
        #region Class Member Declarations
        /// <summary>
        /// The associated presenter for this view.
        /// </summary>
        private BulkPaymentListViewPresenter _presenter = null;
        /// <summary>
        /// Built once in the constructor and handed to `SearchEventArgs` in `OnLoad`. It limits
        /// searches to `ApprovedForPayment` sets.
        /// </summary>
        private DisbursementSearchCriteria _selectorCriteria;
        /// <summary>
        /// True means the next button click moves every search row into the selection; false means
        /// it moves every selected row back. It flips after each click, and `OnUpdateData` resets
        /// it.
        /// </summary>
        private bool _SelectAll = true;
        /// <summary>
        /// Backs the search grid through `itemBindingSource`. It is null until the first
        /// `OnUpdateData`.
        /// </summary>
        IList<FormattedDisbursementSet> _results;
        /// <summary>
        /// Backs the selected grid through `selectionBindingSource`. Each `OnUpdateData` replaces
        /// it with a new empty list.
        /// </summary>
        IList<FormattedDisbursementSet> _selection;
        /// <summary>
        /// Set in `OnApplySettings` to the stored config or a new one. It holds the serialized grid
        /// layouts.
        /// </summary>
        private BulkPaymentViewConfig _userConfig;
        #endregion

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public BulkPaymentListView( )
        {
            // Do not remove this line
            InitializeComponent();

            // Initialize the child item and hit list gridviews
            ItemXtraGridView = this.searchGridView;
            // Each grid view is handed to its base class property.
            SelectionXtraGridView = this.selectedGridView;
            _selectorCriteria = new DisbursementSearchCriteria() { PaymentStatusType = new PaymentStatusType[] { PaymentStatusType.ApprovedForPayment } };
            this.ListViewMode = ListViewModes.BulkPayment;

            // Sort grid views when instantiated
            this.searchGridView.SortInfo.ClearAndAddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSupplierName, DevExpress.Data.ColumnSortOrder.Descending) }, 1);
            // The second argument groups both grids by their first sort column, so rows appear
            // grouped by supplier in descending order, with the designer's Balance sums on each
            // group row.
            this.selectedGridView.SortInfo.ClearAndAddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSupplierName1, DevExpress.Data.ColumnSortOrder.Descending) }, 1);
        }

        /// <summary>
        /// The container builds a new presenter and injects it here. The setter links it back to
        /// this view.
        /// </summary>
        [CreateNew]
        public BulkPaymentListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialize search event arguments
            SearchEventArgs = new SearchEventArgs(_selectorCriteria);
            SearchEventArgs.PageInfo = new PageInfo(0,200);

            // Initialize the search bar
            this.SearchBar = _presenter.WorkItem.SmartParts.AddNew<BulkPaymentSearchBar>();

            // The presenter and the saved config are only used at run time, not in the designer.
            if (!DesignMode)
            {
                _presenter.OnViewReady();

                //set layout if user config exists
                if (_userConfig.SearchViewLayout != null)
                    try { this.searchGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(_userConfig.SearchViewLayout)); }
                    catch { }
                // A layout that fails to restore is ignored, and the grid keeps its designer
                // layout.
                if (_userConfig.SelectionViewLayout != null)
                    try { this.selectedGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(_userConfig.SelectionViewLayout)); }
                    catch { }

                // Perform the search
                SearchBar.PerformSearch();
            }
        }

        /// <summary>
        /// If the criteria is not a `DisbursementSearchCriteria`, the `as` cast passes null to the
        /// presenter.
        /// </summary>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // Ask the presenter to perform the search
            _presenter.FindByCriteria(e.SearchCriteria as DisbursementSearchCriteria, e.PageInfo);
        }

        /// <summary>
        /// Containment Event that gets called by the Presenter for updating the
        /// aggregate child item data
        /// </summary>
        public void OnUpdateData(IList<FormattedDisbursementSet> disbursements)
        {
            // The same list object is kept in `_results` so that later `Add` calls from deselect
            // show up in the search grid.
            this.itemBindingSource.DataSource = _results = new LANBEREX.Infrastructure.Interface.ItemTrackingList<FormattedDisbursementSet>(disbursements);
            // The count is taken from the raw input list.
            SetResultCount(disbursements.Count);
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
  
            // The button is reset only when the previous selection held items.
            if (_selection != null && _selection.Any())
            {
                this.selectAllButton.Text = "Select All";
                this._SelectAll = true;
            }

            // Every new result set discards the prior selection.
            this.selectionBindingSource.DataSource = _selection = new ItemTrackingList<FormattedDisbursementSet>();
        }

        /// <summary>
        /// Retrieve settings to apply to this view
        /// </summary>
        protected override void OnApplySettings()
        {
            _userConfig = this.GetViewConfig<BulkPaymentViewConfig>();
            if (_userConfig == null)
            {
                _userConfig = new BulkPaymentViewConfig();
            }
        }

        /// <summary>
        /// Save settings to apply to this view
        /// </summary>
        protected override void OnSaveSettings()
        {
            // Each grid layout is saved to a byte array, which `OnLoad` reads back with
            // `RestoreLayoutFromStream`.
            System.IO.MemoryStream stream1 = new System.IO.MemoryStream();
            this.searchGridView.SaveLayoutToStream(stream1);

            System.IO.MemoryStream stream2 = new System.IO.MemoryStream();
            this.selectedGridView.SaveLayoutToStream(stream2);

            _userConfig.SearchViewLayout = stream1.ToArray();
            _userConfig.SelectionViewLayout = stream2.ToArray();

            this.SaveViewConfig<BulkPaymentViewConfig>(_userConfig);
        }

        /// <summary>
        /// Called when a item set is committed to selection
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            // Sets are copied into `_selection` before `DeleteSelectedRows`, which removes them
            // from the search grid's list.
            foreach (FormattedDisbursementSet set in e.SelectedItems.Cast<FormattedDisbursementSet>())
            {
                this._selection.Add(set);
            }
            this.searchGridView.DeleteSelectedRows();
        }

        /// <summary>
        /// Occurs when items are deselected
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnItemDeselect(SelectEventArgs e)
        {
            foreach (FormattedDisbursementSet set in e.SelectedItems.Cast<FormattedDisbursementSet>())
            {
                // When no results have been loaded yet, the sets are only removed from the
                // selection.
                this._results?.Add(set);
            }
            this.selectedGridView.DeleteSelectedRows();
        }


        private void selectAllSimpleButton_Click(object sender, EventArgs e)
        {
            if(_SelectAll)
            {
                // `SelectAll` also selects supplier group rows. These are skipped below because
                // they are not data items.
                this.searchGridView.SelectAll();                

                foreach (int itemHandle in this.searchGridView.GetSelectedRows())
                {
                    if (!searchGridView.IsGroupRow(itemHandle))
                    {
                        this._selection.Add(this.searchGridView.GetRow(itemHandle) as FormattedDisbursementSet);    
                    }
                   
                }

                // Deleting after the loop removes the moved rows from `_results`.
                this.searchGridView.DeleteSelectedRows();
                this.selectAllButton.Text = "Deselect All";
                // The filter text is set only when selecting, not when deselecting.
                SetFilterDescription("all items selected.");

            }
            else
            {
                this.selectedGridView.SelectAll();
                foreach (int itemHandle in this.selectedGridView.GetSelectedRows())
                {
                    if (!selectedGridView.IsGroupRow(itemHandle))
                    {
                        this._results.Add(this.selectedGridView.GetRow(itemHandle) as FormattedDisbursementSet);
                    }
                }
                this.selectedGridView.DeleteSelectedRows();
                this.selectAllButton.Text = "Select All";
                
            }

            // The flag flips regardless of how many rows moved, so an empty grid still toggles the
            // button state.
            this._SelectAll = !_SelectAll;

        }


        /// <summary>
        /// Returns the live bound list, so changes made by a caller reach the selected grid.
        /// </summary>
        public IList<FormattedDisbursementSet> GetSelected()
        {
            return _selection;
        }

        public void ClearSelected()
        {
            this._selection.Clear();
        }

        private void gridView_GroupRowCollapsing(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            // Supplier groups can never collapse. Together with the hidden expand buttons, every
            // row stays visible.
            e.Allow = false;
        }

        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.Utils.DXMouseEventArgs ea = e as DevExpress.Utils.DXMouseEventArgs;
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // A hit test on the click point decides whether a row was double-clicked.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(ea.Location);
            if (info.InRow || info.InRowCell)
            {
                // Double-clicking a supplier group row selects every data row for that supplier.
                if (view.IsGroupRow(info.RowHandle))
                {
                    view.ClearSelection();
                    // The group's first data row supplies the supplier ID. The cast expects the
                    // bound data to be `FormattedDisbursementSet`.
                    var fSet = (FormattedDisbursementSet)view.GetRow(view.GetDataRowHandleByGroupRowHandle(info.RowHandle));
                    var supplierId = fSet.SupplierID;
                    // This expects the view's data source to be a `BindingSource` over an
                    // `ItemTrackingList`, as set in `OnUpdateData`.
                    var tSet = (ItemTrackingList<FormattedDisbursementSet>)((BindingSource)view.DataSource).DataSource;
                    foreach (var s in tSet.Where(d => d.SupplierID == supplierId))
                    {
                        // List positions differ from row handles once grouping is applied, so each
                        // index is mapped to a handle before selecting.
                        var index = ((BindingSource)view.DataSource).IndexOf(s);
                        var handle =  view.GetRowHandle(index);
                        view.SelectRow(handle);
                    }


                }
            }
        }
    }


}
