/*
 * Shows a paged supplier list in a DevExpress grid that switches between a full list view and a
 * compact banded selection view, and passes search, open, create, delete and refresh actions to
 * the presenter. On load it fires a global event so subscribers can supply extra extension
 * columns, which are added to both grid views. After each page arrives, the presenter is asked for
 * values of the visible extension columns only. Those values return through
 * OnUpdateExtensionColumnValues, and the grid reads them cell by cell in the unbound column data
 * handler. Dragging a hidden extension column into view triggers another value load.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class SupplierListView : ItemListView, ISupplierListView
    {
        /// <summary>
        /// Extension columns keyed by column Name, filled in OnLoad; ToDictionary throws if two
        /// supplied columns share a name.
        /// </summary>
        private Dictionary<string, ExtensionColumnInfo> addedColumns;
        /// <summary>
        /// FieldName of a hidden extension column whose drag has started; cleared once a drop makes
        /// that column visible.
        /// </summary>
        private string columnMovingFieldName;

        /// <summary>
        /// Per-supplier map from extension field name to value; null until the first update, and
        /// the unbound handler does nothing while it is null.
        /// </summary>
        private IDictionary<FormattedSupplier, ConcurrentDictionary<string, object>> _extensionValues;

        private SupplierListViewPresenter _presenter;

        public SupplierListView()
        {
            InitializeComponent();
            LoadDefaultData = true;
            // The full list view is the active view until the mode changes.
            ItemXtraGridView = suppliersGridView;
        }

        /// <summary>
        /// Set by the framework on creation; the setter links the view to the presenter and creates
        /// the search bar in the presenter's WorkItem, so it must run before OnLoad uses
        /// _presenter.
        /// </summary>
        [CreateNew]
        public SupplierListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                SearchBar =
                    _presenter.WorkItem.SmartParts.AddNew<SupplierSearchBarView>();
            }
        }

        public bool LoadDefaultData { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode) return;
            // Default criteria with empty search text, used until the user searches.
            SearchEventArgs = new SearchEventArgs(new SearchCriteria(string.Empty));
            _presenter.OnViewReady();
            AllowDelete = false;
            if (LoadDefaultData)
            {
                // Initial load with no search text and no page info.
                _presenter.FindSuppliers(null, null);
            }
            var args = new ItemListExtensionColumnsEventArgs(_presenter.WorkItem, "SupplierList");
            // Handlers add their columns to args.Columns; each column goes into both views so
            // switching modes keeps them.
            WorkItem.EventTopics["ItemListExtensionColumnsRequested"].Fire(this, args, null, PublicationScope.Global);
            addedColumns = args.Columns.ToDictionary(col => col.Name);
            foreach (var col in args.Columns)
            {
                suppliersGridView.AddColumn(col);
                suppliersSelectGridView.AddColumn(col);
            }
        }

        #region IItemListView Implementation

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            _presenter.FindSuppliers(e.SearchText, e.PageInfo);
        }

        protected override void OnItemOpen(SelectEventArgs e)
        {
            base.OnItemOpen(e);
            _presenter.EditSupplier((FormattedSupplier)e.SelectedItem);
        }

        protected override void OnItemCreate()
        {
            base.OnItemCreate();
            _presenter.CreateSupplier();
        }


        protected override void OnViewModeChanged(ListViewModes currentMode)
        {
            base.OnViewModeChanged(currentMode);
            // Select mode shows the compact banded view; ItemXtraGridView follows so the base
            // class and delete read the focused row from the view on screen.
            if (currentMode == ListViewModes.Select)
            {
                supplierGridControl.MainView = suppliersSelectGridView;
                ItemXtraGridView = suppliersSelectGridView;
            }
            else
            {
                supplierGridControl.MainView = suppliersGridView;
                ItemXtraGridView = suppliersGridView;
            }
        }

        public override RibbonPageCategory ContextualRibbonPageCategory => supplierRibbonPageCategory;


        protected override void OnShowContextualMainMenu()
        {
            var extSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            // The Contains check keeps repeated shows from adding the page twice.
            if (!extSite.Contains(supplierRibbonPage)) extSite.Add<RibbonPage>(supplierRibbonPage);
        }


        protected override void OnHideContextualMainMenu()
        {
            var extSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (extSite != null && extSite.Contains(supplierRibbonPage))
            {
                extSite.Remove(supplierRibbonPage);
            }
        }

        /// <summary>
        /// Binds the page, updates the paging display, then requests values only for extension
        /// columns visible in the active view; with three extension columns and one shown, one
        /// column is requested.
        /// </summary>
        public void OnUpdateView(IPagedList<FormattedSupplier> suppliers)
        {
            itemBindingSource.DataSource = suppliers;
            SetPageInfo(new PageInfo(suppliers.PageIndex, suppliers.PageSize), suppliers.Count, suppliers.TotalCount);
            _presenter.LoadExtensionColumnValues(suppliers.ToArray(),
                addedColumns.Where(ac => ItemXtraGridView.Columns.ColumnByName(ac.Key).Visible)
                            .Select(ac => ac.Value)
                            .ToList()
            );
        }

        private void selectIndividualButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var supplier = (FormattedSupplier)GetSelectedEntity();
            OnItemSelectionCommit(new SelectEventArgs(supplier));
            // The inner supplier is translated to SupplierSimpleAggregate and recorded as recently
            // used, identified by its SupplierID.
            _presenter.SmartClientService.RecordRecentlyUsed(_presenter.EntityTranslatorService.Translate<SupplierSimpleAggregate>(supplier.Inner), sp => sp.Supplier.SupplierID);
        }

        private void createSupplierBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnItemCreate();
        }

        private void openBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnItemOpen(new SelectEventArgs(GetSelectedEntity()));
        }

        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnViewClose();
        }

        private void deleteBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_presenter.ShowMessageDialog("Are you sure you want to delete this supplier?", "Delete Supplier", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Reads from ItemXtraGridView, so the focused row comes from the view that is
                // actually shown in either mode.
                var supplier = ItemXtraGridView.GetFocusedRow() as FormattedSupplier;
                _presenter.DeleteSupplier(supplier);
            }
        }

        private void refreshBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.ReloadData();
        }

        void ISupplierListView.OnUpdateExtensionColumnValues(IDictionary<FormattedSupplier, ConcurrentDictionary<string, object>> extensionValues)
        {
            // Both views are refreshed so their unbound cells are read again from the new map.
            _extensionValues = extensionValues;
            suppliersGridView.RefreshData();
            suppliersSelectGridView.RefreshData();
        }
        #endregion






        private void suppliersSelectGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Only reads are served; the grid's requests to store unbound values are ignored.
            if (!e.IsGetData || _extensionValues == null || itemBindingSource == null)
            {
                return;
            }


            // ListSourceRowIndex points into the binding source, not into the sorted on-screen row
            // order.
            var selectedEntity = (FormattedSupplier)itemBindingSource[e.ListSourceRowIndex];

            if (_extensionValues.ContainsKey(selectedEntity))
            {
                try
                {
                    // If the supplier has an entry but lacks this field, the indexer throws and
                    // the cell shows "-"; suppliers with no entry at all leave the value unset.
                    e.Value = _extensionValues[selectedEntity][e.Column.FieldName];
                }
                catch
                {
                    e.Value = "-";
                }
            }
        }






        private void suppliersGridView_DragObjectDrop(object sender, DragObjectDropEventArgs e)
        {
            var gridView = (GridView)sender;
            var column = e.DragObject as GridColumn;
            if (column == null) return;

            // Reloads only when this drop completes a drag that began on a hidden extension column
            // with the same FieldName and that column is now visible.
            if (column.Visible && columnMovingFieldName == column.FieldName && addedColumns.ContainsKey(column.Name))
            {
                // load extension columns
                _presenter.LoadExtensionColumnValues(((IPagedList<FormattedSupplier>)itemBindingSource.DataSource).ToArray(),
                    addedColumns.Where(ac => gridView.Columns.ColumnByName(ac.Key).Visible)
                                .Select(ac => ac.Value)
                                .ToList()
                );

                columnMovingFieldName = null;
            }
        }

        private void suppliersGridView_DragObjectStart(object sender, DragObjectStartEventArgs e)
        {
            var column = e.DragObject as GridColumn;
            if (column == null) return;

            // Only hidden extension columns are recorded; dragging a visible column leaves the
            // pending field unchanged.
            if (!column.Visible && addedColumns.ContainsKey(column.Name))
            {
                columnMovingFieldName = column.FieldName;
            }
        }
    }
}
