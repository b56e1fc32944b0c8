/*
 * Shows matters as paged search results in a DevExpress grid control that holds two views: a full
 * data grid, and a compact banded selector grid used only in ForeignSelector mode. The injected
 * presenter creates the search bar and runs every search, then hands each page back through
 * UpdateView. OnLoad starts the first search from the client or employee context and fires an
 * event so other modules can add extension columns. It then restores the saved layout. UpdateView
 * asks the presenter for extension values of the visible added columns,
 * OnUpdateExtensionColumnValues stores them, and the unbound-column handler reads them per row.
 * OnApplySettings must run before OnSaveSettings, which writes only the active view's layout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.Utils;
using DevExpress.XtraGrid.Drawing;
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;
using UIResources = SelbeRa.Accounting.Resources.UIResources;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	[SmartPart]
	public class MatterListView : ItemListView, IRibbonTabPageView, IMatterListView
	{
		#region Fields

		/// <summary>
		/// Filled by UpdateLookupData, mapping each status value to its display name.
		/// </summary>
		IDictionary<short, string> matterStatusLookup; //cache for lookup, keyed on value
		/// <summary>
		/// Set by OnApplySettings, which replaces a missing stored config with an empty one so
		/// OnSaveSettings has an object to write into.
		/// </summary>
		private MatterListViewConfig _config;

		/// <summary>
		/// Client context from SetContextMode; when both contexts are set, OnLoad searches by
		/// client.
		/// </summary>
		private FormattedClient client;
		private FormattedEmployee employee;
		/// <summary>
		/// Page index and size of the last page shown, reused by Refresh to reload that same page;
		/// null until UpdateView first runs.
		/// </summary>
		private PageInfo currentPage;
		/// <summary>
		/// Extension columns keyed by column Name, built in OnLoad only when the data grid was
		/// active; ToDictionary throws if two columns share a Name.
		/// </summary>
		private Dictionary<string, ExtensionColumnInfo> addedColumns;
		/// <summary>
		/// Field name of a hidden extension column whose drag has started; the drop handler uses it
		/// to detect that the column was just shown.
		/// </summary>
		private string columnMovingFieldName;
		/// <summary>
		/// Per-matter map from column field name to value, replaced wholesale by
		/// OnUpdateExtensionColumnValues.
		/// </summary>
		IDictionary<FormattedMatter, ConcurrentDictionary<string, object>> _extensionValues;
		private MatterListViewPresenter _presenter;
		#endregion


		#region Constructors

		/// <summary>
		/// The data grid is the active view until OnViewModeChanged selects the selector grid; the
		/// person column captions come from resources rather than the designer text.
		/// </summary>
		public MatterListView()
		{
			InitializeComponent();
			LoadDefaultData = true;

			ItemXtraGridView = matterDataGridView;

			colActingPerson.Caption = UIResources.ActingPerson;
            colResponsiblePerson.Caption = UIResources.ResponsiblePerson;
		}

		public bool LoadDefaultData { get; set; }
		#endregion
		
		/// <summary>
		/// Injected on creation; it wires the view back and builds the search bar in the
		/// presenter's WorkItem. If SetContextMode(client) already ran, the bar is switched to
		/// client mode here; if it runs later, it does the switch itself, so either order works.
		/// </summary>
		[CreateNew]
		public MatterListViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;

				SearchBar = _presenter.WorkItem.SmartParts.AddNew<MatterSearchBarView>();
				SearchBar.AdvancedOptionsVisible = false;

				if (client != null)
				{
					((MatterSearchBarView)SearchBar).InitialiseClientMode();
				}
			}
		}

		public override string ItemListViewName
		{
		    get { return "MatterList"; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (DesignMode)
			{
				return;
			}

			// The presenter is told the view is ready before any search is started.
			_presenter.OnViewReady();

			if (client != null)
			{
				_presenter.FindByClientID(client.ClientID);
			}
			else if (employee != null)
			{
				_presenter.FindByEmployeeID(employee.EmployeeID);
			}

			AllowDelete = false;

			// Extension columns are requested only for the data grid, so in selector mode
			// addedColumns stays unset.
			if (ItemXtraGridView == matterDataGridView)
			{
				//raise a message so that setting properties can be used to add columns to the grid
				ItemListExtensionColumnsEventArgs args;
				// The combined-ledger setting picks which list name subscribers see, and so which
				// columns they supply.
				if (CombinedLedgerViewConfig)
				{
					args = new ItemListExtensionColumnsEventArgs(_presenter.WorkItem, "MatterListWithCombinedLedger");
				}
				else
				{
					args = new ItemListExtensionColumnsEventArgs(_presenter.WorkItem, "MatterList");
				}
				
				// Subscribers add their columns to args.Columns, which is read as soon as Fire
				// returns.
				WorkItem.EventTopics["ItemListExtensionColumnsRequested"].Fire(this, args, null, PublicationScope.Global);
				addedColumns = args.Columns.ToDictionary(col => col.Name);
				
				foreach (var column in args.Columns)
				{
					matterDataGridView.AddColumn(column);
				}
			}
			
			// Layouts are restored after the extension columns are added, so a saved layout can
			// place them. Restore errors are swallowed, which leaves the designer layout in place.
			if (_config != null)
			{
				if (ItemXtraGridView == matterDataGridView)
				{
					if (_config.ManageViewLayout != null)
					{
						try
						{
							matterDataGridView.RestoreLayoutFromStream(new MemoryStream(_config.ManageViewLayout));
						}
						catch {}	
					}
				}
				else if (_config.SelectorViewLayout != null)
				{
					try
					{
						matterSelectorGridView.RestoreLayoutFromStream(new MemoryStream(_config.SelectorViewLayout));
					}
					catch { }

					// The core selector columns are forced visible whatever the saved layout says.
					colSelectorMatterIcon.Visible = true;
					colSelectorDisplayName.Visible = true;
					colSelectorTitle.Visible = true;
					colMatterCategory1.Visible = true;
				}
			}
		}

		protected override void OnApplySettings()
		{
			_config = GetViewConfig<MatterListViewConfig>();

			if (_config == null)
			{
				_config = new MatterListViewConfig();
			}
		}

		/// <summary>
		/// Only the active view's layout is captured; the other view keeps the bytes it had in
		/// _config.
		/// </summary>
		protected override void OnSaveSettings()
		{
			if (ItemXtraGridView == matterDataGridView)
			{
				var ms = new MemoryStream();
				matterDataGridView.SaveLayoutToStream(ms);
				_config.ManageViewLayout = ms.ToArray();
			}
			else
			{
				var ms = new MemoryStream();
				matterSelectorGridView.SaveLayoutToStream(ms);				
				_config.SelectorViewLayout = ms.ToArray();
			}

			SaveViewConfig(_config);
		}

		#region IMatterListView Members

		public FormattedMatter SelectedMatter
		{
			get { return (FormattedMatter)GetSelectedEntity(); }
		}

		#region Searching

		public void ListByKeywords(string keywords)
		{ 
			_presenter.FindByKeywords(keywords);
		}
		
		/// <summary>
		/// Every row shares this client, so the client name column is hidden.
		/// </summary>
		public void ListByClient(long clientId)
		{
            colClientSortName.Visible = false;
			_presenter.FindByClientID(clientId);
		}
			
		#endregion
        
		/// <summary>
		/// Binds the page, records its position for Refresh, and updates the page counters.
		/// </summary>
		public void UpdateView(IPagedList<FormattedMatter> matters, MatterSearchCriteria criteria)
		{
            itemBindingSource.DataSource = matters;

            currentPage = new PageInfo(matters.PageIndex, matters.PageSize);

            SetPageInfo(currentPage, matters.Count, matters.TotalCount);

            // A null criteria keeps the previous SearchEventArgs, so paging keeps using the last
            // search.
            if (criteria != null)
            {
                SearchEventArgs = new SearchEventArgs(new UIMatterSearchCriteria(criteria))
                {
                    PageInfo = currentPage
                };
            }

            // In default mode a search that finds exactly one matter opens it straight away.
            if (ListViewMode == ListViewModes.Default && matters.Count == 1)
            {
                OnItemOpen(new SelectEventArgs(matters[0]));
            }

			if(ListViewMode == ListViewModes.Default || ListViewMode == ListViewModes.Selector)
			{
				// Values are requested only for added columns that are visible. For example, with
				// three added columns of which one is shown, the list holds one entry.
				_presenter.LoadExtensionColumnValues(matters.ToArray(), addedColumns.Where(ac => matterDataGridView.Columns.ColumnByName(ac.Key).Visible).Select(ac => ac.Value).ToList());
			}

            matterListGridControl.Focus();
		}

		public void ListByEmployeeID(long employeeId)
		{
			_presenter.FindByEmployeeID(employeeId);
		}
	
		public void UpdateLookupData(IList<MatterStatusTypeInfo> matterStatusTypes)
		{
			// Throws if two status types share the same Value.
			this.matterStatusLookup = matterStatusTypes.ToDictionary(status => status.Value, status => status.DisplayName);
		}

		public void SetContextMode(FormattedClient client)
		{
			this.client = client;
			if (SearchBar != null)
			{
				((MatterSearchBarView)SearchBar).InitialiseClientMode();
			}

			// A client with ID 0 disables the tab item; any other ID enables it.
			tabBarCheckItem.Enabled = client.ClientID != 0;	
		}

		public void SetContextMode(FormattedEmployee employee)
		{
			this.employee = employee;
			tabBarCheckItem.Enabled = employee.EmployeeID != 0;
		}

		public virtual BarCheckItem TabBarItem
		{
			get { return tabBarCheckItem; }
		}

		public virtual RibbonPageGroup[] PageGroups
		{
			get { return new[] {matterRibbonPageGroup}; }
		}

		/// <summary>
		/// Adds the matter group to the contextual ribbon site unless it is already there, so
		/// activating the page twice adds no duplicate.
		/// </summary>
		public virtual void OnPageActivate()
		{	
			//show the matter ribbon page group
			if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
			{
				UIExtensionSite site = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
				if (site != null && !site.Contains(matterRibbonPageGroup))
				{
					site.Add(matterRibbonPageGroup);
				}
			}
		}

		/// <summary>
		/// Removes the group only if the site holds it, so deactivating twice does no harm.
		/// </summary>
		public virtual void OnPageDeactivate()
		{
			//hide the matter ribbon page group
			if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
			{
				UIExtensionSite site = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
				if (site != null && site.Contains(matterRibbonPageGroup))
				{
					site.Remove(matterRibbonPageGroup);
				}
			}	
		}

		public virtual void OnPageLoad()
		{
		}

		#endregion

		#region Internal Methods
		
		/// <summary>
		/// Selects and then commits the clicked row; the commit also records the matter as recently
		/// used.
		/// </summary>
		private void matterIconButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			//When a matter is clicked, treat it like an item select (open)

			var args = new SelectEventArgs((FormattedMatter)GetSelectedEntity());
			OnItemSelect(args);
			OnItemSelectionCommit(args);
		}
        
		protected override void OnAllowCreateChanged(bool allow)
		{
            createMatterBarButtonItem.Visibility = allow ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		protected override void OnAllowDeleteChanged(bool allow)
		{
			deleteMatterButton.Visibility = allow ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		protected override void OnShowContextualMainMenu()
		{
			if (!_presenter.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
			{
				return;
			}

			var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
			if (!site.Contains(ribbonPage1))
			{
				site.Add(ribbonPage1);
			}
		}

		/// <summary>
		/// Any exception while detaching the ribbon page is ignored.
		/// </summary>
		protected override void OnHideContextualMainMenu()
		{
			try
			{
				if (!_presenter.WorkItem.UIExtensionSites.Contains("ContextualMainMenu"))
				{
					return;
				}
				var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
			
				if (site != null && site.Contains(ribbonPage1))
				{
					site.Remove(ribbonPage1);
				}
			}
			catch { }
		}

		protected override void OnPerformSearch(SearchEventArgs e)
		{
			// The base hands back the criteria built in UpdateView, so the cast expects
			// UIMatterSearchCriteria; the criteria are converted to the service form before the
			// search.
			var searchCriteria = (UIMatterSearchCriteria)e.SearchCriteria;

			_presenter.FindBySearchCriteria(searchCriteria.GetServiceCriteria(), e.PageInfo);
		}

		protected override void OnItemSelect(SelectEventArgs e)
		{
			base.OnItemSelect(e);
		}

		/// <summary>
		/// Edits the grid's current selection rather than e.SelectedItem, and does nothing when no
		/// row is selected.
		/// </summary>
		protected override void OnItemOpen(SelectEventArgs e)
		{
			base.OnItemOpen(e);

			var request = (FormattedMatter)GetSelectedEntity();

			if (request != null)
			{
				_presenter.EditMatter(request);
			}
		}

		protected override void OnItemCreate()
		{	
			// The presenter creates the matter before the base handling runs.
			_presenter.CreateMatter();

			base.OnItemCreate();
		}

		protected override void OnItemSelectionCommit(SelectEventArgs e)
		{
			base.OnItemSelectionCommit(e);
			// The inner matter is translated to MatterSimpleAggregate and recorded under its
			// MatterID.
			_presenter.SmartClientService.RecordRecentlyUsed(_presenter.EntityTranslatorService.Translate
				<MatterSimpleAggregate>(((FormattedMatter) e.SelectedItem).Inner), fm => fm.Matter.MatterID);
		}

		/// <summary>
		/// Adds the edit item, fires a global event so other modules can add items, then lets the
		/// base show the menu.
		/// </summary>
		protected override void OnShowContextMenu(ContextMenuEventArgs e)
		{
			e.PopupMenu.AddItems(new BarItem[]
					 				{ 
										openMatterBarButtonItem
									 });
			WorkItem.EventTopics["BusinessCore.MatterContextMenuRequested"].Fire(this, e, null, PublicationScope.Global);

			base.OnShowContextMenu(e);
		}

		protected override void OnViewModeChanged(ListViewModes currentMode)
		{
			base.OnViewModeChanged(currentMode);

			// ForeignSelector uses the selector grid; every other mode uses the data grid.
			// MainView and ItemXtraGridView change together so the displayed view and the one
			// OnLoad and OnSaveSettings treat as active stay the same.
			if (currentMode == ListViewModes.ForeignSelector)
			{
				matterListGridControl.MainView = matterSelectorGridView;
			    ItemXtraGridView = matterSelectorGridView;
			}
			else
			{
				matterListGridControl.MainView = matterDataGridView;
				ItemXtraGridView = matterDataGridView;
			}
		}

		public override RibbonPageCategory ContextualRibbonPageCategory
		{
			get { return matterRibbonPageCategory; }
		}

		protected internal GridView SelectorGridView
		{
			get { return matterSelectorGridView; }
		}

		private void createMatterBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			OnItemCreate();
		}

		private void openMatterBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var matter = (FormattedMatter)GetSelectedEntity();

			if (matter != null)
			{
				_presenter.EditMatter(matter);
			}
		}

		private void deleteMatterButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			var matter = (FormattedMatter)GetSelectedEntity();

			if (matter != null)
			{
			    // Button2 (No) is the default button, so pressing Enter cancels the delete.
			    if (DialogResult.Yes != _presenter.MessageBoxService.Show(
			        $"Are you sure you want to delete matter {matter.DisplayName}?",
			        "Delete Matter",
			        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
				{
					return;
				}

				_presenter.DeleteMatter(matter);
			}
		}

		private void refreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Reloads the last page shown; before any results have arrived, currentPage is null.
			_presenter.Reload(currentPage);
		}

		private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			_presenter.OnCloseView();
		}
		
		private void printBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			_presenter.Print();
		}

		#endregion

		/// <summary>
		/// Supplies values for unbound columns from _extensionValues, looked up by the row's matter
		/// object and the column field name.
		/// </summary>
		private void matterDataGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			// Only reads are handled. Before any values arrive the cell is left empty.
			if (!e.IsGetData || _extensionValues == null || itemBindingSource == null)
			{
				return;
			}

			var matter = (FormattedMatter) itemBindingSource[e.ListSourceRowIndex];

			if (_extensionValues.ContainsKey(matter))
			{
				try
				{
					// A matter that has values but none for this field hits the catch and shows
					// "-". A matter missing from the map keeps an empty cell.
					e.Value = _extensionValues[matter][e.Column.FieldName];
				}
				catch
				{
					e.Value = "-";
				}
			}
		}

		/// <summary>
		/// Read from global configuration on each access. A missing entry means false, and
		/// bool.Parse throws on any text other than true or false.
		/// </summary>
		private bool CombinedLedgerViewConfig
		{
			get
			{
				var config = ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/CombinedLedgerViewConfig", "Global");
				if (config == null)
				{
					return false;
				}
				return bool.Parse(config.ConfigData);
			}
		}

		public void OnUpdateExtensionColumnValues(IDictionary<FormattedMatter, ConcurrentDictionary<string, object>> extensionValues)
		{
			_extensionValues = extensionValues;
			// RefreshData makes the grid call the unbound-column handler again, so the new values
			// appear.
			matterDataGridView.RefreshData();
        }

        /// <summary>
        /// Values are fetched only for visible columns, so showing a hidden extension column by
        /// drag triggers a reload for all visible extension columns.
        /// </summary>
        private async void matterDataGridView_DragObjectDrop(object sender, DragObjectDropEventArgs e)
        {
            if (!(e.DragObject is GridColumn md))
            {
                return;
            }

			// Proceeds only when the dropped column is the one recorded at drag start and is now
			// visible.
			if (md.Visible && columnMovingFieldName == md.FieldName && addedColumns.ContainsKey(md.Name) && itemBindingSource.DataSource is IPagedList<FormattedMatter> matters)
			{
				await _presenter.LoadExtensionColumnValues(matters.ToArray(), addedColumns.Where(ac => matterDataGridView.Columns.ColumnByName(ac.Key).Visible).Select(ac => ac.Value).ToList());
				// Cleared only after the reload finishes. A drop that does not show the column
				// leaves the field set until the next hidden-column drag overwrites it.
				columnMovingFieldName = null;
			}
		}

		private void matterDataGridView_DragObjectStart(object sender, DragObjectStartEventArgs e)
		{
			if (!(e.DragObject is GridColumn md))
			{
				return;
			}

			// Only hidden extension columns are recorded; dragging visible or built-in columns
			// leaves the field unchanged.
			if (!md.Visible && addedColumns.ContainsKey(md.Name))
			{
				columnMovingFieldName = md.FieldName;
			}
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer-built layout: the grid control holds both views, with the data grid as the
		/// initial MainView. The drag, unbound-data and ribbon click handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterListView));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
            this.matterListGridControl = new DevExpress.XtraGrid.GridControl();
            this.matterDataGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.iconButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colMatterNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientSortName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatusDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientContactName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientContactDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActingPerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterIconButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.matterSelectorGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colSelectorMatterIcon = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSelectorDisplayName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colMatterCategory1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSelectorTitle = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridRowContextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.matterRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.matterRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteMatterButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.colLabels = new DevExpress.XtraGrid.Columns.GridColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.matterListGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterIconButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSelectorGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRowContextPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.matterListGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(639, 321);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tabBarCheckItem,
            this.createMatterBarButtonItem,
            this.openMatterBarButtonItem,
            this.refreshBarButtonItem,
            this.closeBarButtonItem,
            this.printMatterBarButtonItem,
            this.deleteMatterButton});
            this.contextualRibbonControl.MaxItemId = 18;
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.matterRibbonPageCategory});
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(641, 100);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(3, 455);
            this.buttonPanel.Size = new System.Drawing.Size(641, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 126);
            this.entityListPanel.Size = new System.Drawing.Size(641, 329);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(641, 323);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(639, 321);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(719, 258);
            // 
            // matterListGridControl
            // 
            this.matterListGridControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.matterListGridControl.DataSource = this.itemBindingSource;
            this.matterListGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matterListGridControl.Location = new System.Drawing.Point(0, 0);
            this.matterListGridControl.MainView = this.matterDataGridView;
            this.matterListGridControl.MenuManager = this.contextualRibbonControl;
            this.matterListGridControl.Name = "matterListGridControl";
            this.matterListGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.matterIconButtonEdit,
            this.iconButtonEdit});
            this.matterListGridControl.Size = new System.Drawing.Size(639, 321);
            this.matterListGridControl.TabIndex = 3;
            this.matterListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.matterDataGridView,
            this.matterSelectorGridView});
            // 
            // matterDataGridView
            // 
            this.matterDataGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.matterDataGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.matterDataGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcon,
            this.colMatterNumber,
            this.colClientSortName,
            this.colDetails,
            this.colStatusDisplayName,
            this.colMatterCategory,
            this.colClientContactName,
            this.colClientContactDetails,
            this.colResponsiblePerson,
            this.colActingPerson,
            this.colLabels});
            this.matterDataGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.matterDataGridView.GridControl = this.matterListGridControl;
            this.matterDataGridView.Name = "matterDataGridView";
            this.matterDataGridView.OptionsBehavior.Editable = false;
            this.matterDataGridView.OptionsDetail.EnableMasterViewMode = false;
            this.matterDataGridView.OptionsDetail.ShowDetailTabs = false;
            this.matterDataGridView.OptionsNavigation.UseTabKey = false;
            this.matterDataGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.matterDataGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.matterDataGridView.OptionsView.ShowDetailButtons = false;
            this.matterDataGridView.OptionsView.ShowGroupPanel = false;
            this.matterDataGridView.OptionsView.ShowIndicator = false;
            this.matterDataGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.matterDataGridView.DragObjectDrop += this.matterDataGridView_DragObjectDrop;
            this.matterDataGridView.DragObjectStart += this.matterDataGridView_DragObjectStart;
            this.matterDataGridView.CustomUnboundColumnData += this.matterDataGridView_CustomUnboundColumnData;
            // 
            // colIcon
            // 
            this.colIcon.ColumnEdit = this.iconButtonEdit;
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.AllowEdit = false;
            this.colIcon.OptionsColumn.AllowFocus = false;
            this.colIcon.OptionsColumn.AllowMove = false;
            this.colIcon.OptionsColumn.AllowSize = false;
            this.colIcon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.OptionsColumn.ShowCaption = false;
            this.colIcon.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 28;
            // 
            // iconButtonEdit
            // 
            this.iconButtonEdit.AutoHeight = false;
            editorButtonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions3.Image")));
            this.iconButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.iconButtonEdit.Name = "iconButtonEdit";
            this.iconButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colMatterNumber
            // 
            this.colMatterNumber.Caption = "Matter number";
            this.colMatterNumber.FieldName = "MatterNumber";
            this.colMatterNumber.Name = "colMatterNumber";
            this.colMatterNumber.OptionsColumn.FixedWidth = true;
            this.colMatterNumber.Visible = true;
            this.colMatterNumber.VisibleIndex = 1;
            this.colMatterNumber.Width = 124;
            // 
            // colClientSortName
            // 
            this.colClientSortName.Caption = "Client name";
            this.colClientSortName.FieldName = "ClientSortName";
            this.colClientSortName.Name = "colClientSortName";
            this.colClientSortName.OptionsColumn.FixedWidth = true;
            this.colClientSortName.Visible = true;
            this.colClientSortName.VisibleIndex = 2;
            this.colClientSortName.Width = 119;
            // 
            // colDetails
            // 
            this.colDetails.Caption = "Title";
            this.colDetails.FieldName = "Details";
            this.colDetails.Name = "colDetails";
            this.colDetails.Visible = true;
            this.colDetails.VisibleIndex = 4;
            this.colDetails.Width = 128;
            // 
            // colStatusDisplayName
            // 
            this.colStatusDisplayName.Caption = "Status";
            this.colStatusDisplayName.FieldName = "StatusDisplayName";
            this.colStatusDisplayName.Name = "colStatusDisplayName";
            this.colStatusDisplayName.OptionsColumn.FixedWidth = true;
            this.colStatusDisplayName.Visible = true;
            this.colStatusDisplayName.VisibleIndex = 5;
            this.colStatusDisplayName.Width = 86;
            // 
            // colMatterCategory
            // 
            this.colMatterCategory.Caption = "Category";
            this.colMatterCategory.FieldName = "MatterCategory";
            this.colMatterCategory.Name = "colMatterCategory";
            this.colMatterCategory.OptionsColumn.FixedWidth = true;
            this.colMatterCategory.Visible = true;
            this.colMatterCategory.VisibleIndex = 3;
            this.colMatterCategory.Width = 126;
            // 
            // colClientContactName
            // 
            this.colClientContactName.Caption = "Contact";
            this.colClientContactName.FieldName = "ClientContactName";
            this.colClientContactName.Name = "colClientContactName";
            // 
            // colClientContactDetails
            // 
            this.colClientContactDetails.Caption = "Contact Details";
            this.colClientContactDetails.FieldName = "ClientContactDetails";
            this.colClientContactDetails.Name = "colClientContactDetails";
            // 
            // colResponsiblePerson
            // 
            this.colResponsiblePerson.Caption = "Responsible Person";
            this.colResponsiblePerson.FieldName = "ResponsiblePersonName";
            this.colResponsiblePerson.Name = "colResponsiblePerson";
            // 
            // colActingPerson
            // 
            this.colActingPerson.Caption = "Acting Person";
            this.colActingPerson.FieldName = "ActingPersonName";
            this.colActingPerson.Name = "colActingPerson";
            // 
            // matterIconButtonEdit
            // 
            editorButtonImageOptions5.EnableTransparency = false;
            editorButtonImageOptions5.Image = IconResources.Matter_Select_16;
            this.matterIconButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.matterIconButtonEdit.Name = "matterIconButtonEdit";
            this.matterIconButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.matterIconButtonEdit.ButtonClick += this.matterIconButtonEdit_ButtonClick;
            // 
            // matterSelectorGridView
            // 
            this.matterSelectorGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.matterSelectorGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.matterSelectorGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.matterSelectorGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colSelectorMatterIcon,
            this.colSelectorDisplayName,
            this.colSelectorTitle,
            this.colMatterCategory1});
            this.matterSelectorGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.matterSelectorGridView.GridControl = this.matterListGridControl;
            this.matterSelectorGridView.Name = "matterSelectorGridView";
            this.matterSelectorGridView.OptionsDetail.EnableMasterViewMode = false;
            this.matterSelectorGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.matterSelectorGridView.OptionsView.ColumnAutoWidth = true;
            this.matterSelectorGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.matterSelectorGridView.OptionsView.ShowBands = false;
            this.matterSelectorGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.matterSelectorGridView.OptionsView.ShowColumnHeaders = false;
            this.matterSelectorGridView.OptionsView.ShowGroupPanel = false;
            this.matterSelectorGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.matterSelectorGridView.OptionsView.ShowIndicator = false;
            this.matterSelectorGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.matterSelectorGridView.RowSeparatorHeight = 2;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Default Band";
            this.gridBand1.Columns.Add(this.colSelectorMatterIcon);
            this.gridBand1.Columns.Add(this.colSelectorDisplayName);
            this.gridBand1.Columns.Add(this.colMatterCategory1);
            this.gridBand1.Columns.Add(this.colSelectorTitle);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 637;
            // 
            // colSelectorMatterIcon
            // 
            this.colSelectorMatterIcon.ColumnEdit = this.matterIconButtonEdit;
            this.colSelectorMatterIcon.MinWidth = 27;
            this.colSelectorMatterIcon.Name = "colSelectorMatterIcon";
            this.colSelectorMatterIcon.OptionsColumn.AllowFocus = false;
            this.colSelectorMatterIcon.OptionsColumn.AllowShowHide = false;
            this.colSelectorMatterIcon.OptionsColumn.FixedWidth = true;
            this.colSelectorMatterIcon.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colSelectorMatterIcon.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colSelectorMatterIcon.Visible = true;
            this.colSelectorMatterIcon.Width = 27;
            // 
            // colSelectorDisplayName
            // 
            this.colSelectorDisplayName.Caption = "Matter Number (Client)";
            this.colSelectorDisplayName.FieldName = "DisplayName";
            this.colSelectorDisplayName.Name = "colSelectorDisplayName";
            this.colSelectorDisplayName.OptionsColumn.AllowEdit = false;
            this.colSelectorDisplayName.OptionsColumn.AllowFocus = false;
            this.colSelectorDisplayName.OptionsColumn.AllowShowHide = false;
            this.colSelectorDisplayName.Visible = true;
            // 
            // colMatterCategory1
            // 
            this.colMatterCategory1.FieldName = "MatterCategory";
            this.colMatterCategory1.Name = "colMatterCategory1";
            this.colMatterCategory1.OptionsColumn.AllowEdit = false;
            this.colMatterCategory1.OptionsColumn.AllowFocus = false;
            this.colMatterCategory1.OptionsColumn.AllowShowHide = false;
            // 
            // colSelectorTitle
            // 
            this.colSelectorTitle.Caption = "Title";
            this.colSelectorTitle.FieldName = "Details";
            this.colSelectorTitle.Name = "colSelectorTitle";
            this.colSelectorTitle.OptionsColumn.AllowEdit = false;
            this.colSelectorTitle.OptionsColumn.AllowFocus = false;
            this.colSelectorTitle.OptionsColumn.AllowShowHide = false;
            this.colSelectorTitle.RowIndex = 1;
            this.colSelectorTitle.Visible = true;
            this.colSelectorTitle.Width = 637;
            // 
            // gridRowContextPopupMenu
            // 
            this.gridRowContextPopupMenu.Name = "gridRowContextPopupMenu";
            this.gridRowContextPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Matters";
            this.tabBarCheckItem.Id = 7;
            this.tabBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.folder_document1;
            this.tabBarCheckItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.folder_document;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            // 
            // matterRibbonPageCategory
            // 
            this.matterRibbonPageCategory.Appearance.BackColor = System.Drawing.Color.MidnightBlue;
            this.matterRibbonPageCategory.Appearance.Options.UseBackColor = true;
            this.matterRibbonPageCategory.Name = "matterRibbonPageCategory";
            this.matterRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.matterRibbonPageCategory.Text = "Matter List";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.matterRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Matter";
            // 
            // matterRibbonPageGroup
            // 
            this.matterRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.matterRibbonPageGroup.ItemLinks.Add(this.createMatterBarButtonItem);
            this.matterRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
            this.matterRibbonPageGroup.ItemLinks.Add(this.deleteMatterButton);
            this.matterRibbonPageGroup.ItemLinks.Add(this.refreshBarButtonItem);
            this.matterRibbonPageGroup.ItemLinks.Add(this.printMatterBarButtonItem);
            this.matterRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.matterRibbonPageGroup.Name = "matterRibbonPageGroup";
            this.matterRibbonPageGroup.Text = "Matter";
            // 
            // createMatterBarButtonItem
            // 
            this.createMatterBarButtonItem.Caption = "Create Matter";
            this.createMatterBarButtonItem.Id = 11;
            this.createMatterBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.folder_new;
            this.createMatterBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.folder_new1;
            this.createMatterBarButtonItem.Name = "createMatterBarButtonItem";
            this.createMatterBarButtonItem.ItemClick += this.createMatterBarButtonItem_ItemClick;
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Edit\nMatter";
            this.openMatterBarButtonItem.Id = 12;
            this.openMatterBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.folder_edit3;
            this.openMatterBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.folder_edit2;
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            this.openMatterBarButtonItem.ItemClick += this.openMatterBarButtonItem_ItemClick;
            // 
            // deleteMatterButton
            // 
            this.deleteMatterButton.Caption = "Delete Matter";
            this.deleteMatterButton.Id = 16;
            this.deleteMatterButton.ImageOptions.Image = IconResources.Matter_Delete_16;
            this.deleteMatterButton.ImageOptions.LargeImage = IconResources.Matter_Delete_32;
            this.deleteMatterButton.Name = "deleteMatterButton";
            this.deleteMatterButton.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large);
            this.deleteMatterButton.ItemClick += this.deleteMatterButton_ItemClick;
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.Caption = "Refresh";
            this.refreshBarButtonItem.Id = 13;
            this.refreshBarButtonItem.ImageOptions.Image = IconResources.Refresh_32;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large);
            this.refreshBarButtonItem.ItemClick += this.refreshBarButtonItem_ItemClick;
            // 
            // printMatterBarButtonItem
            // 
            this.printMatterBarButtonItem.Caption = "Print List";
            this.printMatterBarButtonItem.Id = 15;
            this.printMatterBarButtonItem.ImageOptions.Image = IconResources.Print_16;
            this.printMatterBarButtonItem.ImageOptions.LargeImage = IconResources.Print_32;
            this.printMatterBarButtonItem.Name = "printMatterBarButtonItem";
            this.printMatterBarButtonItem.ItemClick += this.printBarButtonItem_ItemClick;
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Id = 14;
            this.closeBarButtonItem.ImageOptions.Image = IconResources.Close_32;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = (DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large);
            this.closeBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.closeBarButtonItem.ItemClick += this.closeBarButtonItem_ItemClick;
            // 
            // colLabels
            // 
            this.colLabels.Caption = "Labels";
            this.colLabels.FieldName = "MatterLabelsNames";
            this.colLabels.Name = "colLabels";
            this.colLabels.Visible = true;
            this.colLabels.VisibleIndex = 6;
            // 
            // MatterListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MatterListView";
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(647, 484);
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
            ((System.ComponentModel.ISupportInitialize)(this.matterListGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterIconButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSelectorGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRowContextPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl matterListGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView matterDataGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colClientSortName;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colDetails;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView matterSelectorGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSelectorTitle;
        private DevExpress.XtraBars.PopupMenu gridRowContextPopupMenu;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterIconButtonEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSelectorMatterIcon;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory matterRibbonPageCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup matterRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem createMatterBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusDisplayName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSelectorDisplayName;
        private DevExpress.XtraBars.BarButtonItem refreshBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.BarButtonItem printMatterBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterCategory;
        private DevExpress.XtraGrid.Columns.GridColumn colIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit iconButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colClientContactName;
        private DevExpress.XtraGrid.Columns.GridColumn colClientContactDetails;
        private DevExpress.XtraGrid.Columns.GridColumn colResponsiblePerson;
        private DevExpress.XtraGrid.Columns.GridColumn colActingPerson;
        private DevExpress.XtraBars.BarButtonItem deleteMatterButton;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMatterCategory1;
        private DevExpress.XtraGrid.Columns.GridColumn colLabels;

        #region IMatterListView Members

        /// <summary>
        /// Explicit interface member that passes straight through to the base AllowCreate.
        /// </summary>
        bool IMatterListView.AllowCreate
        {
            get { return AllowCreate; }
            set { AllowCreate = value; }
        }

        #endregion

        #region BaseConfig

		/// <summary>
		/// Serialized view settings holding each grid's saved layout as bytes; each stays null
		/// until OnSaveSettings saves that view.
		/// </summary>
		[DataContract]
		private class MatterListViewConfig : BaseConfig
		{
			[DataMember] 
			public byte[] ManageViewLayout { get; set; }

			[DataMember] 
			public byte[] SelectorViewLayout { get; set; }
		}
        #endregion
    }
}
