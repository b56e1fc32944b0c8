/*
 * Shows a paged, searchable grid of employees inside a composite UI workspace and forwards user
 * actions to an injected presenter. The presenter is set through the CreateNew property, which
 * also points the presenter back at this view. OnLoad then adds a search bar, signals OnViewReady
 * and, unless LoadDefaultData was cleared, runs an empty search whose results come back through
 * OnUpdateData. While the contextual menu is shown, the employee ribbon page and an extension site
 * over its button group are registered in the presenter's WorkItem, and both are removed again
 * when the menu hides. The grid can switch between a full column view and a compact selector view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.BusinessCore.Resources;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	[SmartPart]
	public class EmployeeListView : ItemListView, IEmployeeListView
	{
		#region Codes CreateNew and injected fields
		/// <summary>
		/// Page index and size of the last result set, rebuilt on every OnUpdateData call and
		/// copied into SearchEventArgs.
		/// </summary>
		private PageInfo currentPage;
		/// <summary>
		/// Adapter that exposes ribbonPageGroup2's links as the EmployeeListViewRibbonBar extension
		/// site; created when that site is registered in OnShowContextualMainMenu and emptied in
		/// OnHideContextualMainMenu.
		/// </summary>
		private BarLinksCollectionUIAdapter _employeeListExtensionBarItemAdapter;
		private bool disposed;
		private EmployeeListViewPresenter _presenter;

		/// <summary>
		/// CreateNew makes ObjectBuilder build a new presenter for this view; the setter also sets
		/// the presenter's View so it can call back into OnUpdateData. The rest of the class
		/// dereferences _presenter, so it must be set before OnLoad.
		/// </summary>
		[CreateNew]
		public EmployeeListViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}
		#endregion

		#region Constructor
		public EmployeeListView()
		{
			InitializeComponent();
			// Defaults to an initial unfiltered search on load; a caller that wants an empty list
			// must set LoadDefaultData to false after construction and before the view loads.
			LoadDefaultData = true;
			// Starts in list mode on the full column view; OnViewModeChanged keeps
			// ItemXtraGridView and the grid's MainView in step.
			ItemXtraGridView = employeeGridView;
			ListViewMode = ListViewModes.ListView;
		}
		#endregion

		#region OnLoad
		/// <summary>
		/// Overridden to create SearchBarView
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// Base load runs first; the search bar is then created in the presenter's WorkItem
			// with advanced options hidden, and the presenter is told the view is ready before any
			// search is issued.
			base.OnLoad(e);

			// add search bar into tool strip
			SearchBar = _presenter.WorkItem.SmartParts.AddNew<EmployeeSearchBarView>();
			SearchBar.AdvancedOptionsVisible = false;

			// notify presenter view is ready
			_presenter.OnViewReady();

			if (LoadDefaultData)
			{
				// An empty criteria object with no page info asks for all employees from the first
				// page; results arrive through OnUpdateData.
				_presenter.Search(new UIEmployeeSearchCriteria(), null);
			}

		}
		#endregion

		#region QuickButton event handling methods
		/// <summary>
		/// Gets the contextual ribbon page category which appears on the
		/// contextual ribbon control.
		/// </summary>
		/// <value></value>
		public override RibbonPageCategory ContextualRibbonPageCategory
		{
			// Holds employeeRibbonPage, the page that OnShowContextualMainMenu adds to the main
			// menu.
			get { return this.ribbonPageCategory1; }
		}

		/// <summary>
		/// Responds to the system contextual main menu being
		/// shown
		/// </summary>
		protected override void OnShowContextualMainMenu()
		{
			// The Contains check makes repeated show notifications harmless: the page is added,
			// the bar site registered and the extension event fired only once until the menu is
			// hidden again.
			UIExtensionSite contextualMainMenuSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
			if (!contextualMainMenuSite.Contains(this.employeeRibbonPage))
			{
				contextualMainMenuSite.Add<RibbonPage>(this.employeeRibbonPage);

				// get menu site adapter
				if (!_presenter.WorkItem.UIExtensionSites.Contains("EmployeeListViewRibbonBar"))
				{
					// Wraps ribbonPageGroup2's links and the ribbon's item collection so other
					// modules can add buttons to the employee group through the named site;
					// registration is skipped when the name is already taken.
					_employeeListExtensionBarItemAdapter = new BarLinksCollectionUIAdapter(ribbonPageGroup2.ItemLinks, contextualRibbonControl.Items);
					_presenter.WorkItem.UIExtensionSites.RegisterSite("EmployeeListViewRibbonBar",
																					_employeeListExtensionBarItemAdapter);
				}

				//Fire ItemListExtensionColumnsRequested event
				var itemListExtensionColumnsEventArgs
					= new ItemListExtensionColumnsEventArgs(_presenter.WorkItem, "EmployeeList");

				// Published globally with the WorkItem and the key EmployeeList so subscribers
				// elsewhere can supply extra grid columns for this list.
				_presenter.WorkItem.EventTopics["ItemListExtensionColumnsRequested"]
					.Fire(this, itemListExtensionColumnsEventArgs, null, PublicationScope.Global);
			}
		}

		/// <summary>
		/// Responds to system contextual main menu being hided.
		/// </summary>
		protected override void OnHideContextualMainMenu()
		{
			UIExtensionSite contextualMainMenuSite = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
			// Reverses the show step: the page is removed only if present, and the adapter's items
			// are cleared before the site name is unregistered so a later show can register it
			// again.
			if (contextualMainMenuSite != null && contextualMainMenuSite.Contains(this.employeeRibbonPage))
			{
				contextualMainMenuSite.Remove(this.employeeRibbonPage);

				// get menu site adapter
				if (_presenter.WorkItem.UIExtensionSites.Contains("EmployeeListViewRibbonBar"))
				{
					_employeeListExtensionBarItemAdapter.RemoveAll();
					_presenter.WorkItem.UIExtensionSites.UnregisterSite("EmployeeListViewRibbonBar");
				}
			}
		}

		/// <summary>
		/// Read only in OnLoad; changing it afterwards does not affect the initial search.
		/// </summary>
		public bool LoadDefaultData { get; set; }

		#endregion

		#region ItemList event handling methods
		protected override void OnItemPrint()
		{
			_presenter.PrintingService.ShowPrintPreview("Employee List", employeeGridControl);
		}

		/// <summary>
		/// open the selected item for editing
		/// </summary>
		/// <param name="e"></param>
		protected override void OnItemOpen(SelectEventArgs e)
		{
			// A null selection skips the edit but still reaches base.OnItemOpen.
			if (e.SelectedItem != null)
			{
				FormattedEmployee employee = (FormattedEmployee)e.SelectedItem;
				// System users need an explicit OK; choosing Cancel returns before both the edit
				// and base.OnItemOpen.
				if (employee.IsSystem)
				{
					if (MessageBox.Show("This is a critical system user." + Environment.NewLine +
						"Editing this user will cause serious errors in IxmeVex.",
						"Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
						return;
				}
				_presenter.EditEmployee(employee);

			}
			base.OnItemOpen(e);
		}

		protected override void OnItemSelect(SelectEventArgs e)
		{
			base.OnItemSelect(e);

		}

		protected override void OnItemCreate()
		{
			base.OnItemCreate();

			_presenter.CreateEmployee();
		}

		protected override void OnShowContextMenu(ContextMenuEventArgs e)
		{
			// Adds the Open Employee button to the menu supplied by the caller, then lets global
			// subscribers add entity-specific items.
			PopupMenuBase employeePopupMenu = e.PopupMenu;
			employeePopupMenu.AddItems(openEmployeeBarButtonItem);


			var employee = e.SelectedItem as FormattedEmployee;
			if (employee != null && employee.Entity != null)
			{
				// A fresh args object carries the domain entity rather than the formatted row; a
				// Cancel set by any subscriber is copied back to the caller.
				// base.OnShowContextMenu runs either way.
				var args = new ContextMenuEventArgs(e.PopupMenu, employee.Entity);
				WorkItem.EventTopics["BusinessCore.EntityContextMenuRequested"].Fire(this, args, null, PublicationScope.Global);
				e.Cancel = args.Cancel;
			}


			base.OnShowContextMenu(e);
		}

		protected override void OnPerformSearch(SearchEventArgs e)
		{
			base.OnPerformSearch(e);

			// The criteria must be a UIEmployeeSearchCriteria; any other type throws
			// InvalidCastException here. The PageInfo from the search selects which page is
			// fetched.
			_presenter.Search((UIEmployeeSearchCriteria)e.SearchCriteria, e.PageInfo);
		}

		protected override void OnViewModeChanged(ListViewModes currentMode)
		{
			base.OnViewModeChanged(currentMode);
			// The grid's MainView and ItemXtraGridView are switched together so both refer to the
			// same view: the banded selector view in EntitySelectorView mode, the full column view
			// otherwise.
			if (currentMode == ListViewModes.EntitySelectorView)
			{
				employeeGridControl.MainView = entitySelectorView;
				ItemXtraGridView = entitySelectorView;
			}
			else
			{
				employeeGridControl.MainView = employeeGridView;
				ItemXtraGridView = employeeGridView;
			}
		}
		#endregion

		#region IEmployeeListView members
        public LANBEREX.Infrastructure.Domain.Employee SelectedEmployee
        {
            get
            {
                // Returns the wrapped domain Employee of the selected row, or null when nothing is
                // selected; a selected row of another type would throw on the cast.
                var featureRight = (FormattedEmployee)GetSelectedEntity();
                return featureRight != null ? featureRight.Inner : null;
            }
        }

		public void ListByKeywords(string keywords)
		{
			// Keyword-only criteria with null page info start again at the first page.
			_presenter.Search(new UIEmployeeSearchCriteria{Keyword = keywords}, null);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="employees"></param>
		public void OnUpdateData(IPagedList<FormattedEmployee> employees, UIEmployeeSearchCriteria criteria)
		{
			// Rebinds the grid to the new page of rows. Example: page index 2, size 50, 50 rows
			// and TotalCount 230 give PageInfo(2, 50) and SetPageInfo(that page, 50, 230).
			itemBindingSource.DataSource = employees;
			currentPage = new PageInfo(employees.PageIndex, employees.PageSize);
			SetPageInfo(currentPage, employees.Count, employees.TotalCount);

			// Null criteria leave the previous SearchEventArgs in place; otherwise the criteria
			// are stored together with the page just shown.
			if (criteria != null)
				SearchEventArgs = new SearchEventArgs(criteria) { PageInfo = currentPage };
		}
		#endregion

        /// <summary>
        /// Gets the selector grid view.
        /// </summary>
        /// <value>The selector grid view.</value>
        protected internal GridView SelectorGridView
        {
            // Exposes the compact banded selector view to derived or same-assembly code.
            get { return entitySelectorView; }
        }

		#region event methods
		private void selectEntityButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// Raised by the button editor in the selector view's first column; commits whatever
			// row GetSelectedEntity reports as the selection.
			OnItemSelectionCommit(new SelectEventArgs(GetSelectedEntity()));
		}

		/// <summary>
		/// Handles the ItemClick event of the newEmployeeBarButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void newEmployeeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			OnItemCreate();
		}

		/// <summary>
		/// Handles the ItemClick event of the openEmployeeBarButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void openEmployeeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Routes through OnItemOpen so the ribbon button gets the same null check and
			// system-user warning as other open requests.
			OnItemOpen(new SelectEventArgs(GetSelectedEntity()));
		}

		/// <summary>
		/// Handles the ItemClick event of the refreshBarButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void refreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			_presenter.Reload();
		}

		/// <summary>
		/// Handles the ItemClick event of the closeBarButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			_presenter.OnCloseView();
		}

		private void deleteBarButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Works on the focused row of employeeGridView; no focused row, or a row that is not a
			// FormattedEmployee, does nothing.
			var employee = employeeGridView.GetFocusedRow() as FormattedEmployee;
			if (employee == null)
				return;

			// System users are refused before the confirmation, so no delete dialog is offered for
			// them.
			if (employee.IsSystem)
			{
				MessageBox.Show("You cannot delete system users", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

            // Button2 makes No the default answer, so pressing Enter does not delete.
            var results = _presenter.ShowMessageDialog(
                string.Format("Are you sure you want to delete the employee \"{0}\"? It cannot be undone.", employee.FullName),
                "Delete Employee",
                MessageBoxButtons.YesNo,
                MessageBoxDefaultButton.Button2);
			if (results == DialogResult.Yes)
			{
				_presenter.DeleteEmployee(employee);
			}
		}

		private async void activateBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var employee = employeeGridView.GetFocusedRow() as FormattedEmployee;
			if (employee == null)
				return;

			try
			{
				// Both toggle buttons are disabled while the request runs so another activate or
				// deactivate cannot start on top of it; finally re-enables them even if the call
				// throws.
				activateBarButtonItem.Enabled = deactivateBarButtonItem.Enabled = false;
				// ConfigureAwait(true) resumes on the captured UI context, which Reload, the
				// dialog and the Enabled setters need.
				await _presenter.ActivateEmployee(employee, true).ConfigureAwait(true);
				// The grid is reloaded before the confirmation dialog is shown.
				_presenter.Reload();
				_presenter.ShowMessageDialog(
					string.Format("Employee '{0}' activated", employee.FullName),
					"Employee Activated",
					MessageBoxButtons.OK);
			}
			finally
			{
				activateBarButtonItem.Enabled = deactivateBarButtonItem.Enabled = true;
			}
		}

		private async void deactivateBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var employee = employeeGridView.GetFocusedRow() as FormattedEmployee;
			if (employee == null)
				return;

			// Unlike activation, deactivation is refused for system users before any request is
			// made.
			if (employee.IsSystem)
			{
				MessageBox.Show("You cannot deactivate system users", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try
			{
				activateBarButtonItem.Enabled = deactivateBarButtonItem.Enabled = false;
				// Same flow as activation, with false passed as the flag.
				await _presenter.ActivateEmployee(employee, false).ConfigureAwait(true);
				_presenter.Reload();
				_presenter.ShowMessageDialog(
					string.Format("Employee '{0}' deactivated", employee.FullName),
					"Employee Deactivated",
					MessageBoxButtons.OK);
			}
			finally
			{
				activateBarButtonItem.Enabled = deactivateBarButtonItem.Enabled = true;
			}
		}



		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// Only when disposing from code are the presenter and designer components
					// released; base.Dispose runs in both cases.
					if (this._presenter != null)
						this._presenter.Dispose();

					if (components != null)
						components.Dispose();
				}
				base.Dispose(disposing);
			}
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton selectButton;
		private System.Windows.Forms.Panel listViewButtonPanel;
		/// <summary>
		/// Hosts both grid views; which one is shown is chosen by OnViewModeChanged.
		/// </summary>
		private DevExpress.XtraGrid.GridControl employeeGridControl;
		private GridView employeeGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colFullName;
		private DevExpress.XtraGrid.Columns.GridColumn colUserName;
		private DevExpress.XtraGrid.Columns.GridColumn colUPN;
		private DevExpress.XtraGrid.Columns.GridColumn colRoles;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit selectEntityButtonEdit;
		/// <summary>
		/// Compact banded view with a select-button column and the employee sort name, sorted
		/// ascending, shown in EntitySelectorView mode.
		/// </summary>
		private AdvBandedGridView entitySelectorView;
		private GridBand gridBand1;
		private BandedGridColumn colEntityTypeID1;
		private BandedGridColumn colFullName1;
		private BarButtonItem newEmployeeBarButtonItem;
		private BarButtonItem openEmployeeBarButtonItem;
		private DevExpress.XtraBars.Ribbon.RibbonPage supplierRibbonPage;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
		private DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory1;
		/// <summary>
		/// Page added to and removed from the contextual main menu; its group ribbonPageGroup2
		/// holds the employee actions and backs the extension site.
		/// </summary>
		private DevExpress.XtraBars.Ribbon.RibbonPage employeeRibbonPage;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
		private BarButtonItem refreshBarButtonItem;
		private BarButtonItem closeBarButtonItem;
		private BarButtonItem deleteBarButton;
		private DevExpress.XtraGrid.Columns.GridColumn colDepartmentName;
		private DevExpress.XtraGrid.Columns.GridColumn colEmployeeNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colJobTitle;
		private BarButtonItem activateBarButtonItem;
		private BarButtonItem deactivateBarButtonItem;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colInactive;
		private DevExpress.XtraGrid.Columns.GridColumn colReallocateFees;
		private DevExpress.XtraGrid.Columns.GridColumn colCurrentBillingGradeString;
		private DevExpress.XtraGrid.Columns.GridColumn colEmailID;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeListView));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.listViewButtonPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.selectButton = new DevExpress.XtraEditors.SimpleButton();
            this.employeeGridControl = new DevExpress.XtraGrid.GridControl();
            this.employeeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEmailID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUPN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRoles = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDepartmentName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEmployeeNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJobTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCurrentBillingGradeString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInactive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReallocateFees = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectEntityButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.entitySelectorView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colEntityTypeID1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFullName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.supplierRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.newEmployeeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openEmployeeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageCategory1 = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.employeeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.activateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deactivateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.employeeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectEntityButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entitySelectorView)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.employeeGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(599, 217);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.newEmployeeBarButtonItem,
            this.openEmployeeBarButtonItem,
            this.refreshBarButtonItem,
            this.closeBarButtonItem,
            this.deleteBarButton,
            this.activateBarButtonItem,
            this.deactivateBarButtonItem});
            this.contextualRibbonControl.MaxItemId = 13;
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.ribbonPageCategory1});
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.contextualRibbonControl.Size = new System.Drawing.Size(605, 95);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(3, 350);
            this.buttonPanel.Size = new System.Drawing.Size(605, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 121);
            this.entityListPanel.Size = new System.Drawing.Size(605, 229);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(605, 223);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(599, 217);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(715, 259);
            // 
            // listViewButtonPanel
            // 
            this.listViewButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.listViewButtonPanel.Location = new System.Drawing.Point(3, 393);
            this.listViewButtonPanel.Name = "listViewButtonPanel";
            this.listViewButtonPanel.Size = new System.Drawing.Size(605, 29);
            this.listViewButtonPanel.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(84, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // selectButton
            // 
            this.selectButton.Location = new System.Drawing.Point(3, 3);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(75, 23);
            this.selectButton.TabIndex = 4;
            this.selectButton.Text = "Select";
            // 
            // employeeGridControl
            // 
            this.employeeGridControl.DataSource = this.itemBindingSource;
            this.employeeGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.employeeGridControl.Location = new System.Drawing.Point(0, 0);
            this.employeeGridControl.MainView = this.employeeGridView;
            this.employeeGridControl.Name = "employeeGridControl";
            this.employeeGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.selectEntityButtonEdit});
            this.employeeGridControl.ShowOnlyPredefinedDetails = true;
            this.employeeGridControl.Size = new System.Drawing.Size(599, 217);
            this.employeeGridControl.TabIndex = 1;
            this.employeeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.employeeGridView,
            this.entitySelectorView});
            // 
            // employeeGridView
            // 
            this.employeeGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.employeeGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.employeeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFullName,
            this.colUserName,
            this.colEmailID,
            this.colUPN,
            this.colRoles,
            this.colDepartmentName,
            this.colEmployeeNumber,
            this.colJobTitle,
            this.colCurrentBillingGradeString,
            this.colLastUpdatedBy,
            this.colLastUpdatedOn,
            this.colInactive,
            this.colReallocateFees});
            this.employeeGridView.GridControl = this.employeeGridControl;
            this.employeeGridView.Name = "employeeGridView";
            this.employeeGridView.OptionsBehavior.Editable = false;
            this.employeeGridView.OptionsDetail.EnableMasterViewMode = false;
            this.employeeGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.employeeGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colFullName
            // 
            this.colFullName.Caption = "Full Name";
            this.colFullName.FieldName = "FullName";
            this.colFullName.Name = "colFullName";
            this.colFullName.OptionsColumn.AllowEdit = false;
            this.colFullName.OptionsColumn.ReadOnly = true;
            this.colFullName.Visible = true;
            this.colFullName.VisibleIndex = 0;
            // 
            // colUserName
            // 
            this.colUserName.Caption = "User Name";
            this.colUserName.FieldName = "UserName";
            this.colUserName.Name = "colUserName";
            this.colUserName.OptionsColumn.AllowEdit = false;
            this.colUserName.OptionsColumn.ReadOnly = true;
            this.colUserName.Visible = true;
            this.colUserName.VisibleIndex = 6;
            // 
            // colEmailID
            // 
            this.colEmailID.Caption = "Email ID";
            this.colEmailID.FieldName = "EmailID";
            this.colEmailID.Name = "colEmailID";
            this.colEmailID.OptionsColumn.AllowEdit = false;
            this.colEmailID.OptionsColumn.ReadOnly = true;
            this.colEmailID.Visible = true;
            this.colEmailID.VisibleIndex = 7;
            // 
            // colUPN
            // 
            this.colUPN.Caption = "User Principal Name";
            this.colUPN.FieldName = "UPN";
            this.colUPN.Name = "colUPN";
            this.colUPN.OptionsColumn.AllowEdit = false;
            this.colUPN.OptionsColumn.ReadOnly = true;
            this.colUPN.Visible = true;
            this.colUPN.VisibleIndex = 8;
            // 
            // colRoles
            // 
            this.colRoles.Caption = "Roles";
            this.colRoles.FieldName = "RolesSummary";
            this.colRoles.Name = "colRoles";
            this.colRoles.OptionsColumn.AllowEdit = false;
            this.colRoles.OptionsColumn.ReadOnly = true;
            this.colRoles.Visible = true;
            this.colRoles.VisibleIndex = 5;
            // 
            // colDepartmentName
            // 
            this.colDepartmentName.FieldName = "DepartmentName";
            this.colDepartmentName.Name = "colDepartmentName";
            this.colDepartmentName.Visible = true;
            this.colDepartmentName.VisibleIndex = 1;
            // 
            // colEmployeeNumber
            // 
            this.colEmployeeNumber.FieldName = "EmployeeNumber";
            this.colEmployeeNumber.Name = "colEmployeeNumber";
            this.colEmployeeNumber.Visible = true;
            this.colEmployeeNumber.VisibleIndex = 2;
            // 
            // colJobTitle
            // 
            this.colJobTitle.FieldName = "JobTitle";
            this.colJobTitle.Name = "colJobTitle";
            this.colJobTitle.Visible = true;
            this.colJobTitle.VisibleIndex = 3;
            // 
            // colCurrentBillingGradeString
            // 
            this.colCurrentBillingGradeString.Caption = "Current Grade";
            this.colCurrentBillingGradeString.FieldName = "CurrentBillingGradeString";
            this.colCurrentBillingGradeString.Name = "colCurrentBillingGradeString";
            this.colCurrentBillingGradeString.Visible = true;
            this.colCurrentBillingGradeString.VisibleIndex = 4;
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
            // colInactive
            // 
            this.colInactive.AppearanceHeader.Options.UseTextOptions = true;
            this.colInactive.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colInactive.FieldName = "Inactive";
            this.colInactive.Name = "colInactive";
            this.colInactive.Visible = true;
            this.colInactive.VisibleIndex = 9;
            // 
            // colReallocateFees
            // 
            this.colReallocateFees.AppearanceHeader.Options.UseTextOptions = true;
            this.colReallocateFees.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReallocateFees.FieldName = "ReallocateFees";
            this.colReallocateFees.Name = "colReallocateFees";
            this.colReallocateFees.Visible = true;
            this.colReallocateFees.VisibleIndex = 10;
            // 
            // selectEntityButtonEdit
            // 
            this.selectEntityButtonEdit.AutoHeight = false;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.selectEntityButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.selectEntityButtonEdit.Name = "selectEntityButtonEdit";
            this.selectEntityButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.selectEntityButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectEntityButtonEdit_ButtonClick);
            // 
            // entitySelectorView
            // 
            this.entitySelectorView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.entitySelectorView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colEntityTypeID1,
            this.colFullName1});
            this.entitySelectorView.CustomizationFormBounds = new System.Drawing.Rectangle(1049, 494, 217, 220);
            this.entitySelectorView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.entitySelectorView.GridControl = this.employeeGridControl;
            this.entitySelectorView.Name = "entitySelectorView";
            this.entitySelectorView.OptionsCustomization.AllowGroup = false;
            this.entitySelectorView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.entitySelectorView.OptionsView.ColumnAutoWidth = true;
            this.entitySelectorView.OptionsView.ShowBands = false;
            this.entitySelectorView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.entitySelectorView.OptionsView.ShowColumnHeaders = false;
            this.entitySelectorView.OptionsView.ShowGroupPanel = false;
            this.entitySelectorView.OptionsView.ShowIndicator = false;
            this.entitySelectorView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colFullName1, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.colEntityTypeID1);
            this.gridBand1.Columns.Add(this.colFullName1);
            this.gridBand1.MinWidth = 20;
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 649;
            // 
            // colEntityTypeID1
            // 
            this.colEntityTypeID1.ColumnEdit = this.selectEntityButtonEdit;
            this.colEntityTypeID1.Name = "colEntityTypeID1";
            this.colEntityTypeID1.OptionsColumn.FixedWidth = true;
            this.colEntityTypeID1.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.colEntityTypeID1.Visible = true;
            this.colEntityTypeID1.Width = 30;
            // 
            // colFullName1
            // 
            this.colFullName1.Caption = "Employee";
            this.colFullName1.FieldName = "Entity.SortName";
            this.colFullName1.Name = "colFullName1";
            this.colFullName1.OptionsColumn.AllowEdit = false;
            this.colFullName1.Visible = true;
            this.colFullName1.Width = 619;
            // 
            // supplierRibbonPage
            // 
            this.supplierRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.supplierRibbonPage.Name = "supplierRibbonPage";
            this.supplierRibbonPage.Text = "Supplier";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.newEmployeeBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.openEmployeeBarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "ribbonPageGroup1";
            // 
            // newEmployeeBarButtonItem
            // 
            this.newEmployeeBarButtonItem.Caption = "New Employee";
            this.newEmployeeBarButtonItem.Id = 5;
            this.newEmployeeBarButtonItem.ImageOptions.Image = IconResources.Employee_New_32;
            this.newEmployeeBarButtonItem.Name = "newEmployeeBarButtonItem";
            this.newEmployeeBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
            this.newEmployeeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newEmployeeBarButtonItem_ItemClick);
            // 
            // openEmployeeBarButtonItem
            // 
            this.openEmployeeBarButtonItem.Caption = "Open Employee";
            this.openEmployeeBarButtonItem.Id = 6;
            this.openEmployeeBarButtonItem.ImageOptions.Image = IconResources.EmployeeEdit_32;
            this.openEmployeeBarButtonItem.Name = "openEmployeeBarButtonItem";
            this.openEmployeeBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
            this.openEmployeeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openEmployeeBarButtonItem_ItemClick);
            // 
            // ribbonPageCategory1
            // 
            this.ribbonPageCategory1.Name = "ribbonPageCategory1";
            this.ribbonPageCategory1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.employeeRibbonPage});
            this.ribbonPageCategory1.Text = "Employee";
            // 
            // employeeRibbonPage
            // 
            this.employeeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2});
            this.employeeRibbonPage.Name = "employeeRibbonPage";
            this.employeeRibbonPage.Text = "Employee";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.newEmployeeBarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.openEmployeeBarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.activateBarButtonItem, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.deactivateBarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.deleteBarButton, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.refreshBarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.closeBarButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.ShowCaptionButton = false;
            this.ribbonPageGroup2.Text = "Employee";
            // 
            // activateBarButtonItem
            // 
            this.activateBarButtonItem.Caption = "Activate";
            this.activateBarButtonItem.Id = 11;
            this.activateBarButtonItem.ImageOptions.Image = IconResources.UserActivate_16;
            this.activateBarButtonItem.ImageOptions.LargeImage = IconResources.UserActivate_32;
            this.activateBarButtonItem.Name = "activateBarButtonItem";
            this.activateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.activateBarButtonItem_ItemClick);
            // 
            // deactivateBarButtonItem
            // 
            this.deactivateBarButtonItem.Caption = "Deactivate";
            this.deactivateBarButtonItem.Id = 12;
            this.deactivateBarButtonItem.ImageOptions.Image = IconResources.UserDeactivate_16;
            this.deactivateBarButtonItem.ImageOptions.LargeImage = IconResources.UserDeactivate_32;
            this.deactivateBarButtonItem.Name = "deactivateBarButtonItem";
            this.deactivateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deactivateBarButtonItem_ItemClick);
            // 
            // deleteBarButton
            // 
            this.deleteBarButton.Caption = "Delete Employee";
            this.deleteBarButton.Id = 9;
            this.deleteBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("deleteBarButton.ImageOptions.Image")));
            this.deleteBarButton.Name = "deleteBarButton";
            this.deleteBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
            this.deleteBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButton_ItemClick);
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.Caption = "Refresh";
            this.refreshBarButtonItem.Id = 7;
            this.refreshBarButtonItem.ImageOptions.Image = IconResources.Refresh_32;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
            this.refreshBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Id = 8;
            this.closeBarButtonItem.ImageOptions.Image = IconResources.Close_32;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // EmployeeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "EmployeeListView";
            this.Size = new System.Drawing.Size(611, 379);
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
            ((System.ComponentModel.ISupportInitialize)(this.employeeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectEntityButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entitySelectorView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
