using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    /// <summary>
    /// The base of the list views: the search bar on top, the found items in a grid ("Search Result (n)") and,
    /// when choosing several, the chosen ones in a second tab; OK and Cancel at the bottom while selecting.
    /// Opening an item (double click, or OK when choosing one) raises ItemOpen or ItemSelectionCommit.
    /// </summary>
    public class ItemListView : BaseView, IItemListView
    {
        protected BindingSource itemBindingSource;
        protected BindingSource selectionBindingSource;
        protected RibbonControl contextualRibbonControl;
        protected PanelControl searchBarPanel;
        protected PanelControl entityListPanel;
        protected PanelControl dataGridViewPanel;
        protected PanelControl buttonPanel;
        protected XtraTabControl xtraTabControl1;
        protected XtraTabPage searchTabPage;
        protected XtraTabPage selectedTabPage;
        protected SimpleButton okButton;
        protected SimpleButton cancelButton;

        private GridView itemXtraGridView;
        private GridView selectionXtraGridView;
        private DevExpress.XtraTreeList.TreeList entityXtraTreeList;
        private ISearchBarView searchBar;
        private ListViewModes listViewMode;
        private bool showBottomButtons;
        private bool contextualMainMenuShown;
        private bool allowCreate = true;
        private long resultCount;
        private string filterDescription;
        private bool allowDelete = true;

        public ItemListView()
        {
            itemBindingSource = new BindingSource();
            selectionBindingSource = new BindingSource { DataSource = new BindingList<object>() };
            contextualRibbonControl = new RibbonControl { Visible = false };
            searchBarPanel = new PanelControl { Dock = DockStyle.Top, Height = 0 };
            dataGridViewPanel = new PanelControl { Dock = DockStyle.Fill };
            searchTabPage = new XtraTabPage { Text = "Search Result (0)" };
            selectedTabPage = new XtraTabPage { Text = "Selected", PageVisible = false };
            searchTabPage.Controls.Add(dataGridViewPanel);
            xtraTabControl1 = new XtraTabControl { Dock = DockStyle.Fill };
            xtraTabControl1.TabPages.AddRange(new[] { searchTabPage, selectedTabPage });
            entityListPanel = new PanelControl { Dock = DockStyle.Fill };
            entityListPanel.Controls.Add(xtraTabControl1);
            okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            okButton.Click += (s, e) => CommitSelection();
            cancelButton.Click += (s, e) => OnCancelButtonClick();
            buttonPanel = new PanelControl { Dock = DockStyle.Bottom, Height = 26, Visible = false };
            buttonPanel.Controls.AddRange(new Control[] { okButton, cancelButton });
            Controls.AddRange(new Control[] { entityListPanel, buttonPanel, searchBarPanel, contextualRibbonControl });
        }

        public event EventHandler<SelectEventArgs> ItemSelect;

        public event EventHandler<SelectEventArgs> ItemSelectionCommit;

        public event EventHandler<SelectEventArgs> ItemOpen;

        public event EventHandler<EventArgs> ItemCreate;

        public event EventHandler<EventArgs> ItemDelete;

        public event EventHandler<EventArgs> ItemPrint;

        public event EventHandler<EventArgs> CancelButtonClick;

        public event EventHandler<ContextMenuEventArgs> ShowContextMenu;

        /// <summary>The grid view of the found items; opening a row (double click) opens or selects its item.</summary>
        public GridView ItemXtraGridView
        {
            get { return itemXtraGridView; }
            set
            {
                if (itemXtraGridView != null)
                {
                    itemXtraGridView.DoubleClick -= ItemGridDoubleClick;
                    itemXtraGridView.FocusedRowChanged -= ItemGridFocusedRowChanged;
                }
                itemXtraGridView = value;
                if (value != null)
                {
                    value.DoubleClick += ItemGridDoubleClick;
                    value.FocusedRowChanged += ItemGridFocusedRowChanged;
                }
            }
        }

        /// <summary>The tree of the found items, for lists shown as a tree; opening a node opens or selects its item.</summary>
        public DevExpress.XtraTreeList.TreeList EntityXtraTreeList
        {
            get { return entityXtraTreeList; }
            set
            {
                if (entityXtraTreeList != null)
                {
                    entityXtraTreeList.DoubleClick -= TreeDoubleClick;
                }
                entityXtraTreeList = value;
                if (value != null)
                {
                    value.DoubleClick += TreeDoubleClick;
                }
            }
        }

        /// <summary>The grid view of the chosen items, when choosing several; opening a row there gives it back.</summary>
        public GridView SelectionXtraGridView
        {
            get { return selectionXtraGridView; }
            set
            {
                if (selectionXtraGridView != null)
                {
                    selectionXtraGridView.DoubleClick -= SelectionGridDoubleClick;
                }
                selectionXtraGridView = value;
                if (value != null)
                {
                    value.DoubleClick += SelectionGridDoubleClick;
                }
            }
        }

        /// <summary>The bar whose searches this list runs; it is shown above the list.</summary>
        public ISearchBarView SearchBar
        {
            get { return searchBar; }
            set
            {
                if (searchBar != null)
                {
                    searchBar.SearchClick -= SearchBarSearchClick;
                }
                searchBar = value;
                searchBarPanel.Controls.Clear();
                if (value != null)
                {
                    value.SearchClick += SearchBarSearchClick;
                    value.ListViewMode = listViewMode;
                    Control control = value as Control;
                    if (control != null)
                    {
                        control.Dock = DockStyle.Fill;
                        searchBarPanel.Height = control.Height;
                        searchBarPanel.Controls.Add(control);
                    }
                }
            }
        }

        /// <summary>The last search asked for, which a reload repeats.</summary>
        protected SearchEventArgs SearchEventArgs { get; set; }

        public ListViewModes ListViewMode
        {
            get { return listViewMode; }
            set
            {
                listViewMode = value;
                if (searchBar != null)
                {
                    searchBar.ListViewMode = value;
                }
                selectedTabPage.PageVisible = value == ListViewModes.SelectMultipleMode;
                buttonPanel.Visible = showBottomButtons || IsSelecting;
                OnViewModeChanged(value);
            }
        }

        /// <summary>The list's name, under which others add their columns to it.</summary>
        public virtual string ItemListViewName
        {
            get { return GetType().Name; }
        }

        /// <summary>Whether the list offers to create items; the derived lists show or hide their create commands.</summary>
        public bool AllowCreate
        {
            get { return allowCreate; }
            set
            {
                allowCreate = value;
                OnAllowCreateChanged(value);
            }
        }

        /// <summary>Whether the list offers to delete items.</summary>
        public bool AllowDelete
        {
            get { return allowDelete; }
            set
            {
                allowDelete = value;
                OnAllowDeleteChanged(value);
            }
        }

        public bool ShowBottomButtons
        {
            get { return showBottomButtons; }
            set
            {
                showBottomButtons = value;
                buttonPanel.Visible = value || IsSelecting;
            }
        }

        public bool ResultSummaryVisible { get; set; }

        /// <summary>Whether found items may be added to the chosen ones.</summary>
        public bool EnableSelectButton { get; set; } = true;

        /// <summary>Whether chosen items may be given back (always, while KeepDeselectButtonEnabled).</summary>
        public bool EnableDeselectButton
        {
            get { return enableDeselectButton || KeepDeselectButtonEnabled; }
            set { enableDeselectButton = value; }
        }

        private bool enableDeselectButton = true;

        /// <summary>Keeps giving back chosen items possible whatever EnableDeselectButton is set to.</summary>
        public bool KeepDeselectButtonEnabled { get; set; }

        /// <summary>The views that move chosen items into a list of their own beside the found ones.</summary>
        private bool KeepsOwnSelection
        {
            get { return listViewMode == ListViewModes.SearchAndSelect || listViewMode == ListViewModes.ItemWithMulitpleSelection || listViewMode == ListViewModes.BulkPayment; }
        }

        protected bool IsSelecting
        {
            get { return listViewMode == ListViewModes.SelectSingleMode || listViewMode == ListViewModes.SelectMultipleMode; }
        }

        public object GetSelectedEntity()
        {
            return itemXtraGridView == null ? null : itemXtraGridView.GetFocusedRow();
        }

        public virtual object[] GetSelectedEntities()
        {
            if (itemXtraGridView == null)
            {
                return new object[0];
            }
            return itemXtraGridView.GetSelectedRows().Select(h => itemXtraGridView.GetRow(h)).Where(r => r != null).ToArray();
        }

        /// <summary>Shows how many items the search found.</summary>
        public void SetResultCount(long count)
        {
            resultCount = count;
            searchTabPage.Text = string.Format("Search Result ({0})", count) + (string.IsNullOrEmpty(filterDescription) ? string.Empty : " - " + filterDescription);
        }

        /// <summary>Shows what the list is filtered by beside the count.</summary>
        protected void SetFilterDescription(string description)
        {
            filterDescription = description;
            SetResultCount(resultCount);
        }

        /// <summary>Shows the page found: its rows of all the items the search found.</summary>
        public void SetPageInfo(PageInfo pageInfo, int count, int totalCount)
        {
            SetResultCount(totalCount);
        }

        /// <summary>Shows the page found: its rows of all the items the search found.</summary>
        public void SetPageInfo<T>(IPagedList<T> page)
        {
            SetResultCount(page.TotalCount);
        }

        protected virtual void OnPerformSearch(SearchEventArgs e)
        {
        }

        protected virtual void OnViewModeChanged(ListViewModes currentMode)
        {
        }

        protected virtual void OnAllowCreateChanged(bool allow)
        {
        }

        protected virtual void OnAllowDeleteChanged(bool allow)
        {
        }

        protected virtual void OnItemSelect(SelectEventArgs e)
        {
            ItemSelect?.Invoke(this, e);
        }

        /// <summary>Chosen items were given back (opened in the grid of the chosen ones).</summary>
        protected virtual void OnItemDeselect(SelectEventArgs e)
        {
        }

        protected virtual void OnShowContextualMainMenu()
        {
        }

        protected virtual void OnHideContextualMainMenu()
        {
        }

        protected virtual void OnItemOpen(SelectEventArgs e)
        {
            ItemOpen?.Invoke(this, e);
        }

        protected virtual void OnItemDelete()
        {
            ItemDelete?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnItemCreate()
        {
            ItemCreate?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnItemPrint()
        {
            ItemPrint?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A row was double clicked: while choosing several it joins the chosen ones, while choosing one it
        /// is the choice, else it is opened.</summary>
        protected virtual void OnItemDoubleClicked(SelectEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            if (listViewMode == ListViewModes.SelectMultipleMode)
            {
                if (EnableSelectButton)
                    AddToSelection(e.SelectedItem);
            }
            else if (listViewMode == ListViewModes.SelectSingleMode || KeepsOwnSelection)
            {
                OnItemSelectionCommit(e);
            }
            else
            {
                OnItemOpen(e);
            }
        }

        protected virtual void OnItemSelectionCommit(SelectEventArgs e)
        {
            ItemSelectionCommit?.Invoke(this, e);
        }

        protected virtual void OnCancelButtonClick()
        {
            CancelButtonClick?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShowContextMenu(ContextMenuEventArgs e)
        {
            ShowContextMenu?.Invoke(this, e);
        }

        protected void AddToSelection(object item)
        {
            IBindingList selection = (IBindingList)selectionBindingSource.List;
            if (!selection.Contains(item))
            {
                selection.Add(item);
            }
        }

        /// <summary>OK: the chosen items (several) or the focused one (one) are the selection.</summary>
        protected void CommitSelection()
        {
            object[] selected = listViewMode == ListViewModes.SelectMultipleMode
                ? selectionBindingSource.List.Cast<object>().ToArray()
                : GetSelectedEntities();
            if (selected.Length > 0)
            {
                OnItemSelectionCommit(new SelectEventArgs(selected));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (WorkItem != null && WorkItem.UIExtensionSites.Contains("ContextualMainMenu") && !contextualMainMenuShown)
            {
                contextualMainMenuShown = true;
                OnShowContextualMainMenu();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && contextualMainMenuShown)
            {
                contextualMainMenuShown = false;
                OnHideContextualMainMenu();
            }
            base.Dispose(disposing);
        }

        private void SearchBarSearchClick(object sender, SearchEventArgs e)
        {
            SearchEventArgs = e;
            OnPerformSearch(e);
        }

        private void ItemGridDoubleClick(object sender, EventArgs e)
        {
            OnItemDoubleClicked(new SelectEventArgs(GetSelectedEntity()));
        }

        private void TreeDoubleClick(object sender, EventArgs e)
        {
            OnItemDoubleClicked(new SelectEventArgs(GetSelectedEntities().FirstOrDefault()));
        }

        private void SelectionGridDoubleClick(object sender, EventArgs e)
        {
            object[] chosen = selectionXtraGridView.GetSelectedRows().Select(h => selectionXtraGridView.GetRow(h)).Where(r => r != null).ToArray();
            if (chosen.Length > 0)
            {
                OnItemDeselect(new SelectEventArgs(chosen));
            }
        }

        private void ItemGridFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            OnItemSelect(new SelectEventArgs(GetSelectedEntity()));
        }
    }
}
