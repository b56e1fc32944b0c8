/*
 * Runs a two-grid pick list for printing pre-bill reports: a paged matter search fills one grid
 * and the matters the user commits are collected in a second grid. The presenter setter wires the
 * filter bar and both grids, OnApplySettings loads the saved config, and OnLoad asks the presenter
 * for data and then restores the grid layouts from that config. OnUpdateData binds a page of
 * results and the shared selection list. A batch report task then reads DistributableItems and
 * calls Process once per item, and each call asks the presenter to build that matter's report. The
 * Select All toggle switches DistributableItems from the local selection to a full query through
 * the presenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Resources;

namespace LANBEREX.SmartClient.Accounting.Views
{
	/// <summary>
	/// Smart part view that implements both the batch report task contract and a ribbon tab page.
	/// </summary>
	[SmartPart]
	public class PrintPreBillView : ItemListView, IBatchReportTaskView, IRibbonTabPageView
	{
		#region Constructor

		public PrintPreBillView()
		{
			InitializeComponent();
		}

		#endregion

		#region Presenter & View Members

		/// <summary>
		/// Set once through the injected Presenter property and used by every later call, so
		/// nothing here works before injection.
		/// </summary>
		private PrintPreBillViewPresenter _presenter;
		/// <summary>
		/// CreateNew makes ObjectBuilder build a fresh presenter for this view and pass it to the
		/// setter.
		/// </summary>
		[CreateNew]
		public PrintPreBillViewPresenter Presenter
		{
			set
			{
				_presenter = value;
                // The presenter gets its view reference first, before the filter view is created
                // in its WorkItem.
                _presenter.View = this;
                // The filter view is added to the presenter's WorkItem, so that WorkItem holds it.
                PrintPreBillFilterView searchBar = _presenter.WorkItem.SmartParts.AddNew<PrintPreBillFilterView>();
				this.SearchBar = searchBar;
				// Hands the designer grids to the base list view; the search grid is the item grid
				// and the second grid is the selection grid.
				this.ItemXtraGridView = this.mattersGridView;
				this.SelectionXtraGridView = this.selectionGridView;
				this.ListViewMode = SmartClient.Infrastructure.Interface.Constants.ListViewModes.SelectMultipleMode;
			}
		}

		#endregion

		#region Override Methods

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.UserControl.Load"></see> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// In the designer no presenter is injected, so the presenter call and layout restore
			// are skipped there.
			if (!this.DesignMode)
			{
				// The config must already be set at this point; OnApplySettings assigns it, and
				// this method dereferences it.
				this._presenter.OnViewReady();
				if (this.config.SearchViewLayout != null)//sets the searchgridview layout.
				{
					// A saved layout that fails to restore is ignored, and the grid keeps its
					// designer layout.
					try
					{
						this.mattersGridView.RestoreLayoutFromStream(new MemoryStream(this.config.SearchViewLayout));
					}
					catch
					{
					}
				}
				if (this.config.SelectionViewLayout != null)//sets the selectiongridview layout.
				{
					try
					{
						this.selectionGridView.RestoreLayoutFromStream(new MemoryStream(this.config.SelectionViewLayout));
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="E:PerformSearch"></see> event.
		/// </summary>
		/// <param name="e">The <see cref="LANBEREX.SmartClient.Infrastructure.Library.Views.SearchEventArgs"></see> instance containing the event data.</param>
		protected override void OnPerformSearch(SearchEventArgs e)
		{
			// The search bar's criteria must be PrintPreBillFilterCriteria, or this cast throws.
			_presenter.FindMatters((PrintPreBillFilterCriteria)e.SearchCriteria, e.PageInfo);
		}

		/// <summary>
		/// Called when [apply settings].
		/// </summary>
		protected override void OnApplySettings()
		{
			this.config = base.GetViewConfig<PrintPreBillViewConfig>();
			// When no config is stored, a new one is used whose layouts are null, so OnLoad skips
			// both restores.
			if (this.config == null)
			{
				this.config = new PrintPreBillViewConfig();
			}
		}

		/// <summary>
		/// Called when [save settings].
		/// </summary>
		protected override void OnSaveSettings()
		{
			// Both grid layouts are stored as byte arrays in the config, and OnLoad reads them
			// back the next time the view loads.
			MemoryStream ms = new MemoryStream();
			this.mattersGridView.SaveLayoutToStream(ms);		//Saving the Search Grid liouyt in a stream
			MemoryStream ms1 = new MemoryStream();
			this.selectionGridView.SaveLayoutToStream(ms1);	 //Saving the Selection Grid liouyt in a stream
			this.config.SearchViewLayout = ms.ToArray();		//Saving Search Grid liouyt
			this.config.SelectionViewLayout = ms1.ToArray();	 //Saving Selection Grid liouyt
			base.SaveViewConfig<PrintPreBillViewConfig>(this.config);
		}

		/// <summary>
		/// Moves committed rows out of the search grid and into _selection. That list is also the
		/// selection binding source, so the selection grid shows them. While Select All is on,
		/// nothing is moved.
		/// </summary>
		protected override void OnItemSelectionCommit(SmartClient.Infrastructure.Interface.SelectEventArgs e)
		{
			if(!_SelectAll)
				foreach (UIMatterAccountSummary item in e.SelectedItems.Cast<UIMatterAccountSummary>())
				{
					this.mattersGridView.DeleteSelectedRows();	//Rows are deleted manually from the Search Grid 
					_selection.Add(item);						// rows are added manually to the Selection list as Gridview automatically deletes row when AddItem/AddRange method of Managed-Object-Collection is called

				}
		}

		/// <summary>
		/// Removes rows from the selection grid only; they are not put back into the search
		/// results.
		/// </summary>
		protected override void OnItemDeselect(SmartClient.Infrastructure.Interface.SelectEventArgs e)
		{
			if (!_SelectAll)
				foreach (UIMatterAccountSummary item in e.SelectedItems.Cast<UIMatterAccountSummary>())
				{
					this.selectionGridView.DeleteSelectedRows(); //Rows are deleted manually from the Selection Grid 
				}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Called when [update data].
		/// </summary>
		/// <param name="matters">The matters.</param>
		/// <param name="selection">The selection.</param>
		public void OnUpdateData(IPagedList<UIMatterAccountSummary> matters, IList<UIMatterAccountSummary> selection)
		{
			// Wraps the page in a tracking list, which then becomes the search grid's data source.
			this._searchResults = new ItemTrackingList<UIMatterAccountSummary>(matters);
			this.itemBindingSource.DataSource = _searchResults;
			// Passes the page index and size, the number of rows on this page, and the total count
			// across all pages.
			this.SetPageInfo(new PageInfo(matters.PageIndex, matters.PageSize), matters.Count, matters.TotalCount);
			// Switches to the search tab so that new results are visible.
			xtraTabControl1.SelectedTabPage = searchTabPage;
			// The same list instance becomes both _selection and the selection grid's source, so
			// the items that OnItemSelectionCommit adds appear in that grid.
			this.selectionBindingSource.DataSource = _selection = selection;
		}
		#endregion

		#region Accounting Members

		private IList<UIMatterAccountSummary> _searchResults;
		private IList<UIMatterAccountSummary> _selection;
		private PrintPreBillViewConfig config;

		#endregion

		#region SelectAll Members

		/// <summary>
		/// Flipped by the Select All button, and read by the selection handlers and
		/// DistributableItems.
		/// </summary>
		private bool _SelectAll = false;

		#endregion

		#region Gridcontrols
		public IEnumerable<IDistributableItem> DistributableItems
		{
			get
			{
				// When Select All is off, the items are copied out of _selection with ToList. Each
				// item must be a UIMatterAccountSummary that implements IDistributableItem for the
				// cast to succeed.
				if (_SelectAll)
					return _presenter.FindMatters();  //Returns all matters as Selection from Datatabase
																				 //instead of processing searchResult from gridview as 
																				 //searchResult only contains current page rows 
				else
					return this._selection.Cast<IDistributableItem>().ToList();
			}
		}

		public IDictionary<string, object> DistributionOptions
		{
			get
			{
				// Builds a new dictionary on each call with one entry, the pre-bill report item
				// type. Process writes the same key and value into each item's arguments.
				return new Dictionary<string, object>()
							{					
								{"LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.PreBillReport"}
							};
			}
		}

        /// <summary>
        /// Each item must be a UIMatterAccountSummary. When called off the UI thread, only the tab
        /// switch is marshalled, and the return inside the lambda leaves only the lambda, so the
        /// report is still built on the calling thread. The status is set to Succeeded only after
        /// presenter.Process returns, so an exception there leaves it unset.
        /// </summary>
        void IBatchReportTaskView.Process(IDistributableItem item)
		{
			if(InvokeRequired)
			{
				Invoke(new Action(() => 
				{ 
					this.xtraTabControl1.SelectedTabPage = selectedTabPage; 
					return;
				}));
			}
			UIMatterAccountSummary matter = (UIMatterAccountSummary)item;
			var report = _presenter.Process(matter);
			item.Distributable = report;
			// The title is the matter number, then "-Pre-Bill Report-", then today's date as
			// yyyy-MM-dd.
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = string.Format(@"{0}-Pre-Bill Report-{1:yyyy-MM-dd}", matter.MatterNumber, DateTime.Today);
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = matter.MatterID;
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = matter.Inner.Matter.ClientID;
			item.DistributionProcessStatus = Infrastructure.Interface.Constants.DistributionProcessStatus.Succeeded;
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.PreBillReport";
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Report";
		}

		void IBatchReportTaskView.Preview()
		{
			// With no row selected on the active tab, nothing is built or shown.
			if (PreviewItem != null)
			{
				UIMatterAccountSummary item = (UIMatterAccountSummary)PreviewItem;
				var report = _presenter.Process(item);
				// The preview title is the matter number followed by "-PB".
				_presenter.PrintingService.ShowPrintPreview(string.Format(@"{0}-PB",item.MatterNumber), report);
			}
		}

		/// <summary>
		/// Returns the first selected row of the grid on the active tab, or null when no row is
		/// selected there.
		/// </summary>
		private IDistributableItem PreviewItem
		{
			get
			{
				var xtp = this.xtraTabControl1.SelectedTabPage;
				// Any tab other than the search tab reads the selection grid.
				GridView view = xtp.Equals(this.searchTabPage) ? this.mattersGridView : this.selectionGridView;
				var selected = view.GetSelectedRows().Select(handle => (UIMatterAccountSummary)view.GetRow(handle)).ToArray();
				if (selected.Count() <= 0)
				{
					return null;
				}
				var previewItem = selected.First();
				return previewItem;
			}
		}
		#endregion

		#region IRibbonTabPageView Members

		/// <summary>
		/// Ribbon item that represents this view's tab.
		/// </summary>
		BarCheckItem IRibbonTabPageView.TabBarItem
		{
			get { return this.issuePreBillBarCheckItem; }
		}

		/// <summary>
		/// No action is needed when the page is activated, deactivated or loaded.
		/// </summary>
		void IRibbonTabPageView.OnPageActivate()
		{

		}

		void IRibbonTabPageView.OnPageDeactivate()
		{

		}

		void IRibbonTabPageView.OnPageLoad()
		{

		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// Handles the Click event of the selectAllSimpleButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void selectAllSimpleButton_Click(object sender, EventArgs e)
		{
			// Turning Select All on disables the selection tab and the select button and moves to
			// the search tab. Turning it off re-enables them and leaves _selection unchanged.
			this._SelectAll = !this._SelectAll;
			this.selectedTabPage.PageEnabled = !this._SelectAll;
			this.EnableSelectButton = !this._SelectAll;
			if (this._SelectAll)
			{
				this.selectAllSimpleButton.Text = "Deselect All";
				this.xtraTabControl1.SelectedTabPage = searchTabPage;
			}
			else
				this.selectAllSimpleButton.Text = "Select All";
		}
		#endregion

		#region IReportView Members

		/// <summary>
		/// Incoming criteria are ignored; the filter bar is not restored from them.
		/// </summary>
		public void LoadCriteria(string criteria)
		{
		}

		public string GetCriteria()
		{
			// Serializes the filter bar's current criteria, which must be
			// PrintPreBillFilterCriteria for the cast to succeed.
			return SerializationUtils.GetString((PrintPreBillFilterCriteria)this.SearchBar.SearchCriteria);
		}

		/// <summary>
		/// Report identifier, with the display name below it.
		/// </summary>
		public string ReportName
		{ get { return "report://Accounting/MatterPreBillReport"; } }

		public string ReportDisplayName
		{ get { return "Matter Pre-Bill"; } }

		#endregion IReportView Members

		#region Designer Fields

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraBars.BarCheckItem issuePreBillBarCheckItem;
		private DevExpress.XtraGrid.GridControl mattersGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView mattersGridView;
		private DevExpress.XtraGrid.GridControl selectionGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView selectionGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName1;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colDetails;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterDetail;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterName;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterStatusName;
		private DevExpress.XtraGrid.Columns.GridColumn colLastTrustStatementSent;
		private DevExpress.XtraGrid.Columns.GridColumn colLastTrustLedgerActivity;
		private DevExpress.XtraGrid.Columns.GridColumn colTrustBalance;
		private DevExpress.XtraGrid.Columns.GridColumn colStatusDisplayName1;
		private DevExpress.XtraGrid.Columns.GridColumn colStatusDisplayName;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName2;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn colDetails1;
		private DevExpress.XtraGrid.Columns.GridColumn colStatusDisplayName2;
		private DevExpress.XtraGrid.Columns.GridColumn colDistributionProcessStatus;
		private DevExpress.XtraEditors.SimpleButton selectAllSimpleButton;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledCostRecoveries;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledDisbursements;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledFees;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledAnticipatedDisbursements;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledAnticipatedDisbursements1;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledCostRecoveries1;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledDisbursements1;
		private DevExpress.XtraGrid.Columns.GridColumn colUnbilledFees1;

		#endregion

        #region private void InitializeComponent()
        /// <summary>
        /// Binds the search grid to itemBindingSource and the selection grid to
        /// selectionBindingSource, both typed to UIMatterAccountSummary. The unbilled amount
        /// columns use the c2 currency format and are added without Visible set, so they start
        /// hidden. Only the selection grid allows multi-select.
        /// </summary>
        private void InitializeComponent()
		{
			this.issuePreBillBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.mattersGridControl = new DevExpress.XtraGrid.GridControl();
			this.mattersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colClientName1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusDisplayName1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledCostRecoveries = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledFees = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledAnticipatedDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
			this.selectionGridControl = new DevExpress.XtraGrid.GridControl();
			this.selectionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colClientName2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusDisplayName2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDistributionProcessStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledAnticipatedDisbursements1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledCostRecoveries1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledDisbursements1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUnbilledFees1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterDetail = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterStatusName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastTrustStatementSent = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastTrustLedgerActivity = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.selectAllSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
			this.dataGridViewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
			this.entityListPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.searchTabPage.SuspendLayout();
			this.selectedTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mattersGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mattersGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// itemBindingSource
			// 
			this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
			// 
			// dataGridViewPanel
			// 
			this.dataGridViewPanel.Controls.Add(this.mattersGridControl);
			this.dataGridViewPanel.Size = new System.Drawing.Size(630, 356);
			// 
			// contextualRibbonControl
			// 
			this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
			this.contextualRibbonControl.ExpandCollapseItem.Name = "";
			this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.issuePreBillBarCheckItem});
			this.contextualRibbonControl.Location = new System.Drawing.Point(3, 26);
			this.contextualRibbonControl.MaxItemId = 8;
			this.contextualRibbonControl.Size = new System.Drawing.Size(637, 0);
			// 
			// selectionBindingSource
			// 
			this.selectionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
			// 
			// entityListPanel
			// 
			this.entityListPanel.Size = new System.Drawing.Size(637, 393);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
			this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
			this.xtraTabControl1.Size = new System.Drawing.Size(637, 387);
			this.xtraTabControl1.TabStop = true;
			// 
			// searchTabPage
			// 
			this.searchTabPage.Size = new System.Drawing.Size(631, 358);
			this.searchTabPage.Text = "Search Result (0)";
			// 
			// selectedTabPage
			// 
			this.selectedTabPage.Controls.Add(this.selectionGridControl);
			this.selectedTabPage.PageVisible = true;
			this.selectedTabPage.Size = new System.Drawing.Size(631, 358);
			this.selectedTabPage.Text = "Selection (0)";
			// 
			// issuePreBillBarCheckItem
			// 
			this.issuePreBillBarCheckItem.Caption = "Pre-Bill Report";
			this.issuePreBillBarCheckItem.Glyph = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
			this.issuePreBillBarCheckItem.Id = 7;
			this.issuePreBillBarCheckItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
			this.issuePreBillBarCheckItem.Name = "issuePreBillBarCheckItem";
			this.issuePreBillBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			// 
			// mattersGridControl
			// 
			this.mattersGridControl.DataSource = this.itemBindingSource;
			this.mattersGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mattersGridControl.Location = new System.Drawing.Point(0, 0);
			this.mattersGridControl.MainView = this.mattersGridView;
			this.mattersGridControl.MenuManager = this.contextualRibbonControl;
			this.mattersGridControl.Name = "mattersGridControl";
			this.mattersGridControl.ShowOnlyPredefinedDetails = true;
			this.mattersGridControl.Size = new System.Drawing.Size(630, 356);
			this.mattersGridControl.TabIndex = 0;
			this.mattersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mattersGridView});
			// 
			// mattersGridView
			// 
			this.mattersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.mattersGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.mattersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClientName1,
            this.colMatterNumber,
            this.colDetails,
            this.colStatusDisplayName1,
            this.colUnbilledCostRecoveries,
            this.colUnbilledDisbursements,
            this.colUnbilledFees,
            this.colUnbilledAnticipatedDisbursements});
			this.mattersGridView.GridControl = this.mattersGridControl;
			this.mattersGridView.Name = "mattersGridView";
			this.mattersGridView.OptionsBehavior.Editable = false;
			this.mattersGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.mattersGridView.OptionsView.ShowGroupPanel = false;
			this.mattersGridView.OptionsView.ShowVertLines = false;
			// 
			// colClientName1
			// 
			this.colClientName1.FieldName = "ClientName";
			this.colClientName1.Name = "colClientName1";
			this.colClientName1.Visible = true;
			this.colClientName1.VisibleIndex = 0;
			this.colClientName1.Width = 123;
			// 
			// colMatterNumber
			// 
			this.colMatterNumber.FieldName = "MatterNumber";
			this.colMatterNumber.Name = "colMatterNumber";
			this.colMatterNumber.Visible = true;
			this.colMatterNumber.VisibleIndex = 1;
			this.colMatterNumber.Width = 117;
			// 
			// colDetails
			// 
			this.colDetails.FieldName = "MatterDetail";
			this.colDetails.Name = "colDetails";
			this.colDetails.Visible = true;
			this.colDetails.VisibleIndex = 2;
			this.colDetails.Width = 442;
			// 
			// colStatusDisplayName1
			// 
			this.colStatusDisplayName1.FieldName = "MatterStatusName";
			this.colStatusDisplayName1.Name = "colStatusDisplayName1";
			this.colStatusDisplayName1.Visible = true;
			this.colStatusDisplayName1.VisibleIndex = 3;
			this.colStatusDisplayName1.Width = 106;
			// 
			// colUnbilledCostRecoveries
			// 
			this.colUnbilledCostRecoveries.DisplayFormat.FormatString = "c2";
			this.colUnbilledCostRecoveries.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledCostRecoveries.FieldName = "UnbilledCostRecoveries";
			this.colUnbilledCostRecoveries.Name = "colUnbilledCostRecoveries";
			// 
			// colUnbilledDisbursements
			// 
			this.colUnbilledDisbursements.DisplayFormat.FormatString = "c2";
			this.colUnbilledDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledDisbursements.FieldName = "UnbilledDisbursements";
			this.colUnbilledDisbursements.Name = "colUnbilledDisbursements";
			// 
			// colUnbilledFees
			// 
			this.colUnbilledFees.DisplayFormat.FormatString = "c2";
			this.colUnbilledFees.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledFees.FieldName = "UnbilledFees";
			this.colUnbilledFees.Name = "colUnbilledFees";
			// 
			// colUnbilledAnticipatedDisbursements
			// 
			this.colUnbilledAnticipatedDisbursements.DisplayFormat.FormatString = "c2";
			this.colUnbilledAnticipatedDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledAnticipatedDisbursements.FieldName = "UnbilledAnticipatedDisbursements";
			this.colUnbilledAnticipatedDisbursements.Name = "colUnbilledAnticipatedDisbursements";
			// 
			// selectionGridControl
			// 
			this.selectionGridControl.DataSource = this.selectionBindingSource;
			this.selectionGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectionGridControl.Location = new System.Drawing.Point(0, 0);
			this.selectionGridControl.MainView = this.selectionGridView;
			this.selectionGridControl.MenuManager = this.contextualRibbonControl;
			this.selectionGridControl.Name = "selectionGridControl";
			this.selectionGridControl.ShowOnlyPredefinedDetails = true;
			this.selectionGridControl.Size = new System.Drawing.Size(631, 358);
			this.selectionGridControl.TabIndex = 1;
			this.selectionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectionGridView});
			// 
			// selectionGridView
			// 
			this.selectionGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.selectionGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.selectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClientName2,
            this.colMatterNumber1,
            this.colDetails1,
            this.colStatusDisplayName2,
            this.colDistributionProcessStatus,
            this.colUnbilledAnticipatedDisbursements1,
            this.colUnbilledCostRecoveries1,
            this.colUnbilledDisbursements1,
            this.colUnbilledFees1});
			this.selectionGridView.GridControl = this.selectionGridControl;
			this.selectionGridView.Name = "selectionGridView";
			this.selectionGridView.OptionsBehavior.Editable = false;
			this.selectionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.selectionGridView.OptionsSelection.MultiSelect = true;
			this.selectionGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.selectionGridView.OptionsView.ShowGroupPanel = false;
			this.selectionGridView.OptionsView.ShowVertLines = false;
			// 
			// colClientName2
			// 
			this.colClientName2.FieldName = "ClientName";
			this.colClientName2.Name = "colClientName2";
			this.colClientName2.Visible = true;
			this.colClientName2.VisibleIndex = 0;
			this.colClientName2.Width = 116;
			// 
			// colMatterNumber1
			// 
			this.colMatterNumber1.FieldName = "MatterNumber";
			this.colMatterNumber1.Name = "colMatterNumber1";
			this.colMatterNumber1.Visible = true;
			this.colMatterNumber1.VisibleIndex = 1;
			this.colMatterNumber1.Width = 112;
			// 
			// colDetails1
			// 
			this.colDetails1.FieldName = "MatterDetail";
			this.colDetails1.Name = "colDetails1";
			this.colDetails1.Visible = true;
			this.colDetails1.VisibleIndex = 2;
			this.colDetails1.Width = 278;
			// 
			// colStatusDisplayName2
			// 
			this.colStatusDisplayName2.FieldName = "MatterStatusName";
			this.colStatusDisplayName2.Name = "colStatusDisplayName2";
			this.colStatusDisplayName2.Visible = true;
			this.colStatusDisplayName2.VisibleIndex = 3;
			this.colStatusDisplayName2.Width = 137;
			// 
			// colDistributionProcessStatus
			// 
			this.colDistributionProcessStatus.FieldName = "DistributionProcessStatus";
			this.colDistributionProcessStatus.Name = "colDistributionProcessStatus";
			this.colDistributionProcessStatus.Visible = true;
			this.colDistributionProcessStatus.VisibleIndex = 4;
			this.colDistributionProcessStatus.Width = 145;
			// 
			// colUnbilledAnticipatedDisbursements1
			// 
			this.colUnbilledAnticipatedDisbursements1.DisplayFormat.FormatString = "c2";
			this.colUnbilledAnticipatedDisbursements1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledAnticipatedDisbursements1.FieldName = "UnbilledAnticipatedDisbursements";
			this.colUnbilledAnticipatedDisbursements1.Name = "colUnbilledAnticipatedDisbursements1";
			// 
			// colUnbilledCostRecoveries1
			// 
			this.colUnbilledCostRecoveries1.DisplayFormat.FormatString = "c2";
			this.colUnbilledCostRecoveries1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledCostRecoveries1.FieldName = "UnbilledCostRecoveries";
			this.colUnbilledCostRecoveries1.Name = "colUnbilledCostRecoveries1";
			// 
			// colUnbilledDisbursements1
			// 
			this.colUnbilledDisbursements1.DisplayFormat.FormatString = "c2";
			this.colUnbilledDisbursements1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledDisbursements1.FieldName = "UnbilledDisbursements";
			this.colUnbilledDisbursements1.Name = "colUnbilledDisbursements1";
			// 
			// colUnbilledFees1
			// 
			this.colUnbilledFees1.DisplayFormat.FormatString = "c2";
			this.colUnbilledFees1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnbilledFees1.FieldName = "UnbilledFees";
			this.colUnbilledFees1.Name = "colUnbilledFees1";
			// 
			// colClientName
			// 
			this.colClientName.FieldName = "ClientName";
			this.colClientName.Name = "colClientName";
			this.colClientName.OptionsColumn.ReadOnly = true;
			this.colClientName.Visible = true;
			this.colClientName.VisibleIndex = 0;
			this.colClientName.Width = 66;
			// 
			// colMatterDetail
			// 
			this.colMatterDetail.FieldName = "MatterDetail";
			this.colMatterDetail.Name = "colMatterDetail";
			this.colMatterDetail.OptionsColumn.ReadOnly = true;
			this.colMatterDetail.Visible = true;
			this.colMatterDetail.VisibleIndex = 1;
			this.colMatterDetail.Width = 216;
			// 
			// colMatterName
			// 
			this.colMatterName.FieldName = "MatterNumber";
			this.colMatterName.Name = "colMatterName";
			this.colMatterName.OptionsColumn.ReadOnly = true;
			this.colMatterName.Visible = true;
			this.colMatterName.VisibleIndex = 1;
			this.colMatterName.Width = 62;
			// 
			// colMatterStatusName
			// 
			this.colMatterStatusName.FieldName = "MatterStatusName";
			this.colMatterStatusName.Name = "colMatterStatusName";
			this.colMatterStatusName.OptionsColumn.ReadOnly = true;
			this.colMatterStatusName.Visible = true;
			this.colMatterStatusName.VisibleIndex = 3;
			this.colMatterStatusName.Width = 64;
			// 
			// colLastTrustStatementSent
			// 
			this.colLastTrustStatementSent.Caption = "Last Trust Statement Sent";
			this.colLastTrustStatementSent.FieldName = "LastTrustStatementSent";
			this.colLastTrustStatementSent.Name = "colLastTrustStatementSent";
			this.colLastTrustStatementSent.OptionsColumn.ReadOnly = true;
			this.colLastTrustStatementSent.Visible = true;
			this.colLastTrustStatementSent.VisibleIndex = 4;
			this.colLastTrustStatementSent.Width = 64;
			// 
			// colLastTrustLedgerActivity
			// 
			this.colLastTrustLedgerActivity.Caption = "Last Trust Ledger Activity";
			this.colLastTrustLedgerActivity.FieldName = "LastTrustLedgerActivity";
			this.colLastTrustLedgerActivity.Name = "colLastTrustLedgerActivity";
			this.colLastTrustLedgerActivity.OptionsColumn.ReadOnly = true;
			this.colLastTrustLedgerActivity.Visible = true;
			this.colLastTrustLedgerActivity.VisibleIndex = 5;
			this.colLastTrustLedgerActivity.Width = 73;
			// 
			// colTrustBalance
			// 
			this.colTrustBalance.Caption = "Trust Balance";
			this.colTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
			this.colTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTrustBalance.FieldName = "TrustBalance";
			this.colTrustBalance.Name = "colTrustBalance";
			this.colTrustBalance.OptionsColumn.ReadOnly = true;
			this.colTrustBalance.Visible = true;
			this.colTrustBalance.VisibleIndex = 4;
			this.colTrustBalance.Width = 64;
			// 
			// colStatusDisplayName
			// 
			this.colStatusDisplayName.FieldName = "StatusDisplayName";
			this.colStatusDisplayName.Name = "colStatusDisplayName";
			this.colStatusDisplayName.Visible = true;
			this.colStatusDisplayName.VisibleIndex = 3;
			this.colStatusDisplayName.Width = 162;
			// 
			// selectAllSimpleButton
			// 
			this.selectAllSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.selectAllSimpleButton.Location = new System.Drawing.Point(165, 419);
			this.selectAllSimpleButton.Name = "selectAllSimpleButton";
			this.selectAllSimpleButton.Size = new System.Drawing.Size(75, 23);
			this.selectAllSimpleButton.TabIndex = 9;
			this.selectAllSimpleButton.Text = "Select All";
			this.selectAllSimpleButton.Click += new System.EventHandler(this.selectAllSimpleButton_Click);
			// 
			// PrintPreBillView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.selectAllSimpleButton);
			this.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.SelectMultipleMode;
			this.Name = "PrintPreBillView";
			this.ShowBottomButtons = true;
			this.Size = new System.Drawing.Size(643, 448);
			this.Controls.SetChildIndex(this.contextualRibbonControl, 0);
			this.Controls.SetChildIndex(this.entityListPanel, 0);
			this.Controls.SetChildIndex(this.selectAllSimpleButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
			this.dataGridViewPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
			this.entityListPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.searchTabPage.ResumeLayout(false);
			this.selectedTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mattersGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mattersGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		} 
        #endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes the designer components container when it exists, then lets the base class
		/// dispose the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
