/*
 * Shows entities in a DevExpress grid and hands search, create, open, delete, refresh and close
 * actions to an injected EntityListViewPresenter. The grid switches between a detail view and a
 * compact banded selector view according to the list mode. During OnLoad the view fires a global
 * event to collect extension columns from other modules and adds each one to both views. The
 * presenter later returns the column values through OnUpdateExtensionColumnValues, and the
 * unbound-column handler reads them from there. The presenter must be injected before OnLoad, and
 * addedColumns is filled in OnLoad before UpdateView and the drag handlers read it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class EntityListView : ItemListView, IEntityListView
    {
        /// <summary>
        /// Extension columns keyed by their column Name. ToDictionary throws if two supplied
        /// columns share a Name.
        /// </summary>
        private Dictionary<string, ExtensionColumnInfo> addedColumns;
        /// <summary>
        /// FieldName of a hidden extension column whose drag has started. The drop handler clears
        /// it after loading that column's values.
        /// </summary>
        private string columnMovingFieldName;
        /// <summary>
        /// Extension values per entity, keyed by column FieldName. Stays null until the presenter
        /// supplies values.
        /// </summary>
        private IDictionary<FormattedEntity, ConcurrentDictionary<string, object>> _extensionValues;

        public EntityListView()
        {
            InitializeComponent();
            // The base list view works through ItemXtraGridView, so it starts out pointing at the
            // detail view to match Details mode.
            ItemXtraGridView = entityGridView;
            ListViewMode = ListViewModes.Details;

        }

        [CreateNew]
        public EntityListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its back-reference to this view.
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Returns before using the presenter or WorkItem while hosted in the designer.
            if (DesignMode)
                return;

            SearchBar = _presenter.WorkItem.SmartParts.AddNew<EntitySearchBarView>();
            SearchBar.AdvancedOptionsVisible = false;

            // The presenter is told the view is ready only after the search bar exists.
            _presenter.OnViewReady();

            var eventArgs = new ItemListExtensionColumnsEventArgs(_presenter.WorkItem, "EntityList");
            // Subscribers add their columns to eventArgs.Columns. "EntityList" tells them which
            // list is asking.
            WorkItem.EventTopics["ItemListExtensionColumnsRequested"].Fire(this, eventArgs, null, PublicationScope.Global);

            addedColumns = eventArgs.Columns.ToDictionary(col => col.Name);

            // Each column goes into both views, so switching modes keeps the same extension
            // columns.
            foreach (var ext in eventArgs.Columns)
            {
                entityGridView.AddColumn(ext);
                entitySelectorView.AddColumn(ext);
            }
        }

        public void OnUpdateExtensionColumnValues(IDictionary<FormattedEntity, ConcurrentDictionary<string, object>> extensionValues)
        {
            _extensionValues = extensionValues;
            // RefreshData makes each view raise CustomUnboundColumnData again, which picks up the
            // new values.
            entityGridView.RefreshData();
            entitySelectorView.RefreshData();
        }

        private EntityListViewPresenter _presenter;
        /// <summary>
        /// Finishes the drag that DragObjectStart recorded. If a hidden extension column with that
        /// FieldName is now visible, values are reloaded for the current page and every visible
        /// extension column. For example, dragging hidden column "X" into view loads values for "X"
        /// plus any extension columns already showing.
        /// </summary>
        private void entityDataGridView_DragObjectDrop(object sender, DragObjectDropEventArgs e)
        {
            var gridView = (GridView)sender;

            var column = e.DragObject as GridColumn;

            if (column == null)
                return;

            if (column.Visible && (columnMovingFieldName == column.FieldName) && addedColumns.ContainsKey(column.Name))
            {
                // The cast relies on UpdateView having set the binding source to an IPagedList.
                _presenter.LoadExtensionColumnValues(((IPagedList<FormattedEntity>)itemBindingSource.DataSource).ToArray(), addedColumns.Where(ac => gridView.Columns.ColumnByName(ac.Key).Visible).Select(ac => ac.Value).ToList());
                columnMovingFieldName = null;
            }
        }

        private void entityDataGridView_DragObjectStart(object sender, DragObjectStartEventArgs e)
        {
            GridColumn column = e.DragObject as GridColumn;
            if (column == null)
                return;

            // Only drags of hidden extension columns are tracked. Drags of visible or built-in
            // columns leave the field unchanged.
            if (!column.Visible && addedColumns.ContainsKey(column.Name))
                columnMovingFieldName = column.FieldName;
        }

        public override RibbonPageCategory ContextualRibbonPageCategory
        {
            get { return entityRibbonPageCategory; }
        }

        protected override void OnViewModeChanged(ListViewModes currentMode)
        {
            base.OnViewModeChanged(currentMode);

            // Add mode swaps in the selector view. Both MainView and ItemXtraGridView change so
            // the base class follows the same view.
            if (currentMode == ListViewModes.Add)
            {
                entityListGridControl.MainView = entitySelectorView;
                ItemXtraGridView = entitySelectorView;
            }
            else
            {
                entityListGridControl.MainView = entityGridView;
                ItemXtraGridView = entityGridView;
            }
        }

        protected override void OnItemOpen(SelectEventArgs e)
        {
            base.OnItemOpen(e);

            // Null selections are ignored. Otherwise the cast assumes a FormattedEntity.
            if (e.SelectedItem != null)
                _presenter.OpenEntity((FormattedEntity)e.SelectedItem);
        }

        private EntitySearchCriteria fixedCriteria = new EntitySearchCriteria();
        public void SetFixedCriteria(EntitySearchCriteria criteria)
        {
            this.fixedCriteria = criteria;
        }

        public void Search(EntitySearchCriteria criteria)
        {
            // Every search started through this method requests PageInfo(0, 200), whatever page is
            // currently shown.
            _presenter.Search(criteria, new PageInfo(0, 200));
        }


        void IEntityListView.UpdateView(IPagedList<FormattedEntity> results)
        {
            // The steps run in order: rebind the rows, update the paging display, then request
            // values for the extension columns visible in the active view.
            itemBindingSource.DataSource = results;

            this.SetPageInfo(new PageInfo(results.PageIndex, results.PageSize), results.Count, results.TotalCount);

            _presenter.LoadExtensionColumnValues(results.ToArray(), addedColumns.Where(ac => ItemXtraGridView.Columns.ColumnByName(ac.Key).Visible).Select(ac => ac.Value).ToList());
        }

        void IEntityListView.UpdateLookUp(IList<EntityTypeInfo> entityTypes)
        {
            entityTypeBindingSource.DataSource = entityTypes;
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // A non-null fixed QuickSearchText overrides the typed text, and IsClient always comes
            // from the fixed criteria. For example, fixed "abc" with typed "x" searches "abc",
            // while fixed null searches "x".
            _presenter.Search(new EntitySearchCriteria { QuickSearchText = fixedCriteria.QuickSearchText ?? e.SearchText, IsClient = fixedCriteria.IsClient }, e.PageInfo);
        }

        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            base.OnItemSelectionCommit(e);
        }

        protected override void OnShowContextMenu(ContextMenuEventArgs e)
        {
            // Open is added first. Other modules then receive the menu through the event and may
            // add items or cancel, and their Cancel is copied back before the base class shows the
            // menu.
            e.PopupMenu.AddItems(new BarItem[] { openEntityBarButtonItem });

            var eventArgs = new ContextMenuEventArgs(e.PopupMenu, (FormattedEntity)e.SelectedItem);
            WorkItem.EventTopics["BusinessCore.EntityContextMenuRequested"].Fire(this, eventArgs, null, PublicationScope.Global);
            e.Cancel = eventArgs.Cancel;

            base.OnShowContextMenu(e);
        }

        private void selectorView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Chooses the button editor per row for the icon columns. Individual entities get
            // individualButtonEdit and all other types get organisationButtonEdit. Rows that are
            // not FormattedEntity keep the column's default editor.
            if (e.Column == colEntityTypeID1 || e.Column == colIcon)
            {
                FormattedEntity entity = null;
                if(sender == entitySelectorView)
                {
                    entity = entitySelectorView.GetRow(e.RowHandle) as FormattedEntity;
                }else if(sender == entityGridView){
                    entity = entityGridView.GetRow(e.RowHandle) as FormattedEntity;
                }
                
                if (entity == null) return;

                if (entity.EntityTypeID == Constants.EntityTypes.Individual)
                    e.RepositoryItem = individualButtonEdit;
                else
                    e.RepositoryItem = organisationButtonEdit;
            }
        }

        private void entitySelectButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Commits the selected entity as the selection, then records it as recently used,
            // translated to EntitySimpleAggregate and keyed by EntityID.
            var entity = (FormattedEntity)GetSelectedEntity();
            OnItemSelectionCommit(new SelectEventArgs(entity));
            _presenter.SmartClientService.RecordRecentlyUsed(_presenter.EntityTranslatorService.Translate<EntitySimpleAggregate>(entity.Inner), fe => fe.Entity.EntityID);
        }

        protected override void OnShowContextualMainMenu()
        {
            UIExtensionSite uiExtensionSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];

            // The Contains check keeps repeated show calls from adding the ribbon page twice.
            if (!uiExtensionSite.Contains(entityRibbonPage))
                uiExtensionSite.Add(entityRibbonPage);
        }

        protected override void OnHideContextualMainMenu()
        {
            UIExtensionSite uiExtensionSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (uiExtensionSite != null && uiExtensionSite.Contains(entityRibbonPage))
                uiExtensionSite.Remove(entityRibbonPage);
        }

        private void createEntityBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreateEntity();
        }

        private void openEntityBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the focused row of whichever view is currently active. Nothing happens when
            // that row is not a FormattedEntity.
            if (entityListGridControl.FocusedView is GridView)
            {
                var entity = (entityListGridControl.FocusedView as GridView).GetRow((entityListGridControl.FocusedView as GridView).FocusedRowHandle) as FormattedEntity;
                if (entity != null)
                {
                    OnItemOpen(new SelectEventArgs(entity));
                }
            }
        }

        private void refreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.Reload();
        }

        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnViewClose();
        }

        private void deleteEntityBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var entity = (FormattedEntity)GetSelectedEntity();
            if (entity == null)
                return;

            // Deletion needs a Yes answer, and the default button is Button2, so the default
            // choice is No.
            if (System.Windows.Forms.DialogResult.Yes == _presenter.ShowMessageDialog(
                string.Format("Are you sure you want to delete the entity \"{0}\"", entity.FullName), "Delete Employee",
                MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2))
            {
                _presenter.DeleteEntity(entity);
            }
        }

        private void entitySelectorView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Handles only get-data requests, and only once extension values exist.
            if (!e.IsGetData || _extensionValues == null || itemBindingSource == null)
                return;

            var entity = (FormattedEntity)itemBindingSource[e.ListSourceRowIndex];
            // Entities without values leave the cell unset. A missing FieldName key makes the
            // ConcurrentDictionary indexer throw, and the catch shows "-" instead.
            if (_extensionValues.ContainsKey(entity))
            {
                try
                {
                    e.Value = _extensionValues[entity][e.Column.FieldName];
                }
                catch
                {
                    e.Value = "-";
                }
            }
        }
    }
}
