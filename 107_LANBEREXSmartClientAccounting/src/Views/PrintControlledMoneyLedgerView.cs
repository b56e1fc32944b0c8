/*
 * Lists controlled money ledgers found through a filter search bar, lets the user move rows into a
 * selection list or switch to select-all, and hands the chosen ledgers to a batch report task as
 * distributable items. The presenter setter wires up the filter view and both grids. OnLoad
 * readies the presenter and restores the grid layouts from config, so OnApplySettings must have
 * assigned config before the view loads. Searches go to the presenter, which pushes each result
 * page back through OnUpdateData. Process builds one report per item and fills its distribution
 * arguments, while Preview renders the first selected row of the visible grid.
 */
#pragma warning disable IDE1006, CS8618
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.Utils.ViewInfo;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab.ViewInfo;

namespace LANBEREX.SmartClient.Accounting.Views
{
	/// <summary>
	///     Displays a selectable list of controlled money ledgers for issuing statements.
	/// </summary>
	[SmartPart]
	public class PrintControlledMoneyLedgerView : ItemListView,
		IBatchReportTaskView, IRibbonTabPageView
	{
		/// <summary>
		///     The presenter.
		/// </summary>
		private PrintControlledMoneyLedgerViewPresenter _presenter;

		/// <summary>
		///     List of itens to work with.
		/// </summary>
		private IPagedList<FormattedControlledMoneyLedger> _searchResults;

		/// <summary>
		///     The selection.
		/// </summary>
		private IList<FormattedControlledMoneyLedger> _selection;

		/// <summary>
		/// Holds the saved grid layouts as byte arrays: assigned in OnApplySettings, read in OnLoad
		/// and rewritten in OnSaveSettings.
		/// </summary>
		private PrintControlledMoneyLedgerViewConfig config;
		/// <summary>
		/// While true, DistributableItems asks the presenter for all matters instead of using
		/// _selection, and the select and deselect handlers do nothing.
		/// </summary>
		private bool _SelectAll;

		private System.ComponentModel.IContainer components;

		public PrintControlledMoneyLedgerView()
		{
			InitializeComponent();
			// Replaces the designer caption with the localized resource string.
			issueControlledMoneyStatementBarCheckItem.Caption = UIResources.ControlledMoniesStatement;
		}

		/// <summary>
		///     Lets Initialize our presenter class and more...
		/// </summary>
		[CreateNewAttribute]
		public PrintControlledMoneyLedgerViewPresenter Presenter
		{
			#region Set Accessor

			// The view attaches itself to the presenter, creates the filter view as a smart part
			// in the presenter's work item, and gives the base list view its search bar and both
			// grids. Selector mode gives the two-list layout of search results and selection.
			set
			{
				_presenter    = value;
				_presenter.View = this;
				var controlledMoneyLedgerFilterView =_presenter.WorkItem.SmartParts.AddNew<PrintControlledMoneyLedgerFilterView>();

				SearchBar           = controlledMoneyLedgerFilterView;
				ItemXtraGridView    = mattersGridView;
				SelectionXtraGridView = selectionGridView;
				ListViewMode        = ListViewModes.Selector;
			}

			#endregion
		}

		#region Override Event Methods

		/// <summary>Raises the load event.</summary>
		/// <param name="e">The event args.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!DesignMode)
			{
				// The presenter is readied first. Each saved layout is then restored on its own,
				// and a missing layout leaves that grid with its designer layout.
				_presenter.OnViewReady();

				if (config.SearchViewLayout != null)
				{
					// A layout blob that cannot be read is ignored, and the grid keeps its default
					// layout.
					try
					{
						mattersGridView.RestoreLayoutFromStream(new MemoryStream(config.SearchViewLayout));
					}
					catch { }
				}
				if(config.SelectionViewLayout != null)
				{
					try
					{
						selectionGridView.RestoreLayoutFromStream(new MemoryStream(config.SelectionViewLayout));
					}
					catch { }
				}
			}
		}

		/// <summary>Raises the perform search event.</summary>
		/// <param name="e">The event args.</param>
		protected override void OnPerformSearch(SearchEventArgs e)
		{
			// The criteria must be the filter view's criteria type, or the cast throws. Results
			// come back asynchronously through OnUpdateData rather than as a return value.
			_presenter.FindMatters((PrintControlledMoneyLedgerFilterCriteria) e.SearchCriteria, e.PageInfo);
		}

		#endregion

		/// <summary>
		///     Updates the Form Data
		/// </summary>
		public void OnUpdateData(IPagedList<FormattedControlledMoneyLedger> matters,
		                         IList<FormattedControlledMoneyLedger>      selection)
		{
			// The page is wrapped in a tracking list. SetPageInfo receives the page index and
			// size, the row count of this page and the total count across pages. The search tab is
			// brought to the front. The same list object becomes both _selection and the selection
			// grid's data, so items added in OnItemSelectionCommit appear in that grid.
			_searchResults          = new ItemTrackingList<FormattedControlledMoneyLedger>(matters);
			itemBindingSource.DataSource = _searchResults;
			SetPageInfo(new PageInfo(matters.PageIndex, matters.PageSize), matters.Count(),
			            matters.TotalCount);
			xtraTabControl1.SelectedTabPage = searchTabPage;
			selectionBindingSource.DataSource = _selection = selection;
		}
		public IEnumerable<IDistributableItem> DistributableItems {
			get {
				// Select-all returns every matching matter from the presenter. Otherwise it
				// returns a snapshot list of the rows moved into the selection.
				if (_SelectAll)
				{
					return _presenter
						.FindMatters();
				}
				else
					return _selection.Cast<IDistributableItem>().ToList<IDistributableItem>();
			}
		}

		/// <summary>
		/// A new dictionary is built on each read, with one entry that tags every item as a
		/// controlled money statement.
		/// </summary>
		public IDictionary<string, object> DistributionOptions {
			get {
				return new Dictionary<string, object>() {
					               {
						               "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType",
						               "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoneyStatement"
					               },
				};
			}
		}

		/// <summary>
		/// When this is called off the UI thread, switching to the selection tab is marshalled
		/// through Invoke. On the UI thread the tab is left as it is. The report is then built with
		/// false, where Preview passes true.
		/// </summary>
		void IBatchReportTaskView.Process(IDistributableItem item)
		{
			// Bring this view to the Account Tab
			if (this.InvokeRequired) {
				this.Invoke(new Action(() => {
					this.xtraTabControl1.SelectedTabPage = this.selectedTabPage;
				}));
			}

			var statement = (FormattedControlledMoneyLedger)item;
			var report =  _presenter.Process(statement, false);
			item.Distributable = report;

			// The title reads MatterNumber-caption-today as yyyy-MM-dd, followed by
			// [AccountName(BankAccountNumber)] in brackets. For example, matter M1 and account
			// Trust with number 123 give "M1-<caption>-<today>[Trust(123)]".
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = string.Format(
				"{0}-{1}-{2:yyyy-MM-dd}[{3}({4})]", statement.MatterNumber,
				UIResources.ControlledMoniesStatement, DateTime.Today,
				statement.Account.AccountName, statement.Account.BankAccountNumber);

			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = statement.AccountingMatter.MatterID;
			// ClientID is added only when the matter is loaded. Otherwise the key is absent from
			// the arguments.
			if (statement.AccountingMatter.Matter != null)
				item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = statement.AccountingMatter.Matter.ClientID;
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.Functions.ControlledMoney;
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Statement";

			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] =
				"LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoneyStatement";

			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EmailAddress"] = statement.ClientBillingEmail;
			item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.Functions.ControlledMoney; // Email Only

			// The item is marked succeeded once its arguments are set. If Process or the title
			// formatting throws, this line is never reached.
			item.DistributionProcessStatus = DistributionProcessStatus.Succeeded;
		}

		void IBatchReportTaskView.Preview()
		{
			// Nothing is previewed when no row is selected in the grid on the visible tab.
			var item = this.PreviewItem;
			if (item != null) {
				var statement = (FormattedControlledMoneyLedger)item;
				var report =  _presenter.Process(statement, true);

				_presenter.PrintingService.ShowPrintPreview(string.Format("{0}-{1}-{2:yyyy-MM-dd}[{3}({4})]", statement.MatterNumber,
					UIResources.ControlledMoniesStatement, DateTime.Today,
					statement.Account.AccountName, statement.Account.BankAccountNumber), report);
			}
		}

		private IDistributableItem PreviewItem {
			get {
				var activeView = xtraTabControl1.SelectedTabPage;
				// Any tab other than the search tab is treated as the selection tab.
				GridView view = activeView.Equals(searchTabPage) ? mattersGridView : selectionGridView;
				var selectedItems = view.GetSelectedRows()
				                        .Select(handle => (FormattedControlledMoneyLedger)view.GetRow(handle))
				                        .ToArray();
				if (selectedItems.Count() > 0) {
					var item = selectedItems.First();
					return item;
				}
				else {
					return null;
				}
			}
		}

		#region IRibbonTabPageView Implementation

		/// <summary>
		/// Exposes the ribbon check item that represents this page. The page lifecycle hooks below
		/// are empty.
		/// </summary>
		DevExpress.XtraBars.BarCheckItem IRibbonTabPageView.TabBarItem {
			get {
				return this.issueControlledMoneyStatementBarCheckItem;
			}
		}

		void IRibbonTabPageView.OnPageActivate() { }

		void IRibbonTabPageView.OnPageDeactivate() { }

		void IRibbonTabPageView.OnPageLoad() {
		}

		#endregion

		#region Settings

		/// <summary>Raises the apply settings event.</summary>
		protected override void OnApplySettings()
		{
			// A new default config is used when none has been saved, so OnLoad and OnSaveSettings
			// always have an instance.
			config = GetViewConfig<PrintControlledMoneyLedgerViewConfig>();
			if (config == null)
			{
				config = new PrintControlledMoneyLedgerViewConfig();
			}
		}

		/// <summary>Raises the save settings event.</summary>
		protected override void OnSaveSettings()
		{
			// Each grid layout is serialized to its own stream, and the byte arrays are stored
			// before the config is saved.
			var searchViewLayout = new MemoryStream();
			mattersGridView.SaveLayoutToStream(searchViewLayout);
			var selectionViewLayout = new MemoryStream();
			selectionGridView.SaveLayoutToStream(selectionViewLayout);
			config.SearchViewLayout = searchViewLayout.ToArray();
			config.SelectionViewLayout = selectionViewLayout.ToArray();
			SaveViewConfig(config);
		}

		#endregion

		#region selection/deselection

		/// <summary>Raises the item selection commit event.</summary>
		/// <param name="e">The select event args.</param>
		protected override void OnItemSelectionCommit(SelectEventArgs e)
		{
			// DeleteSelectedRows removes every selected search row on the first pass, so later
			// passes find no rows to delete. Each committed item is still appended to _selection.
			if (!_SelectAll)
			{
				foreach (var item in e.SelectedItems.Cast<FormattedControlledMoneyLedger>())
				{
					// Remove the item from the Item List
					mattersGridView.DeleteSelectedRows();
					_selection.Add(item);
				}
			}
		}

		/// <summary>Raises the de-select items event.</summary>
		/// <param name="e">The event args.</param>
		protected override void OnItemDeselect(SelectEventArgs e)
		{
			// Removal goes through the selection grid's selected rows, not through the items
			// carried in the event arguments.
			if (!_SelectAll)
			{
				foreach (var item in e.SelectedItems.Cast<FormattedControlledMoneyLedger>())
				{
					// Remove the statement from the Selection List
					selectionGridView.DeleteSelectedRows();
				}
			}
		}

		/// <summary>
		/// Toggles select-all. While it is on, the selection tab and the select button are disabled
		/// and the search tab is shown. The button caption shows which action the next click will
		/// take.
		/// </summary>
		private void selectAllSimpleButton_Click(object sender, EventArgs e)
		{
			_SelectAll               = !_SelectAll;
			selectedTabPage.PageEnabled  = !_SelectAll;
			EnableSelectButton = !_SelectAll;
			if (_SelectAll)
			{
				selectAllSimpleButton.Text = @"Deselect All";
				xtraTabControl1.SelectedTabPage     = searchTabPage;
			}
			else selectAllSimpleButton.Text = @"Select All";
		}

		#endregion


		/// <summary>
		/// The criteria string passed in is ignored.
		/// </summary>
		public void LoadCriteria(string criteria)
		{
		}

		/// <summary>
		/// Serializes the search bar's current criteria. It returns null when the search bar has no
		/// criteria.
		/// </summary>
		public string GetCriteria()
		{
			var criteria = (PrintControlledMoneyLedgerFilterCriteria) SearchBar.SearchCriteria;
			return criteria != null ? SerializationUtils.GetString(criteria) : null;
		}

		public string ReportName => "Controlled Money Ledger";

		public string ReportDisplayName => "Controlled Money Ledger";

		/// <summary>Clean up any resources being used.</summary>
		/// <param name="disposing">
		///     <see langword="true" /> if managed resources should be disposed;
		///     otherwise, <see langword="false" />.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit dispose, before the base class
			// releases its own resources.
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.issueControlledMoneyStatementBarCheckItem = new BarCheckItem();
			this.mattersGridControl                        = new DevExpress.XtraGrid.GridControl();
			this.mattersGridView                           = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colClientName                             = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterDetail                           = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterName                             = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCurrentBalance = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPeriodBalance = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientBillingAddress = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientBillingEmail = new DevExpress.XtraGrid.Columns.GridColumn();
			this.selectionGridControl = new DevExpress.XtraGrid.GridControl();
			this.selectionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDistributionProcessStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountName1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCurrentBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPeriodBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.selectAllSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			this.colClientBillingEmail1 = new DevExpress.XtraGrid.Columns.GridColumn();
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
			this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedControlledMoneyLedger);
			// 
			// dataGridViewPanel
			// 
			this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.dataGridViewPanel.Controls.Add(this.mattersGridControl);
			this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewPanel.Size = new System.Drawing.Size(631, 356);
			// 
			// contextualRibbonControl
			// 
			this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
			this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.issueControlledMoneyStatementBarCheckItem});
			this.contextualRibbonControl.Location         = new System.Drawing.Point(3, 26);
			this.contextualRibbonControl.MaxItemId        = 7;
			this.contextualRibbonControl.Size             = new System.Drawing.Size(637, 0);
			// 
			// selectionBindingSource
			// 
			this.selectionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedControlledMoneyLedger);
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
			this.searchTabPage.Size = new System.Drawing.Size(631, 356);
			this.searchTabPage.Text = "Search Result (0)";
			// 
			// selectedTabPage
			// 
			this.selectedTabPage.Controls.Add(this.selectionGridControl);
			this.selectedTabPage.PageVisible = true;
			this.selectedTabPage.Size = new System.Drawing.Size(631, 356);
			this.selectedTabPage.Text = "Selection (0)";
			// 
			// issueControlledMoneyStatementBarCheckItem
			// 
			this.issueControlledMoneyStatementBarCheckItem.Caption = "Controlled Money Statement";
			this.issueControlledMoneyStatementBarCheckItem.Glyph = global::LANBEREX.SmartClient.Accounting.IconResources.ControlledMoney_32;
			this.issueControlledMoneyStatementBarCheckItem.Id = 6;
			this.issueControlledMoneyStatementBarCheckItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.ControlledMoney_32;
			this.issueControlledMoneyStatementBarCheckItem.Name = "issueControlledMoneyStatementBarCheckItem";
			this.issueControlledMoneyStatementBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
			| DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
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
			this.mattersGridControl.Size = new System.Drawing.Size(631, 356);
			this.mattersGridControl.TabIndex = 0;
			this.mattersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mattersGridView});
			// 
			// mattersGridView
			// 
			this.mattersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.mattersGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.mattersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClientName,
            this.colMatterDetail,
            this.colMatterName,
            this.colAccountName,
            this.colCurrentBalance,
            this.colPeriodBalance,
            this.colAccountNumber,
            this.colAccountType,
            this.colClientBillingAddress,
            this.colClientBillingEmail});
			this.mattersGridView.GridControl = this.mattersGridControl;
			this.mattersGridView.Name = "mattersGridView";
			this.mattersGridView.OptionsBehavior.Editable = false;
			this.mattersGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.mattersGridView.OptionsView.ShowGroupPanel = false;
			this.mattersGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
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
			this.colMatterDetail.FieldName = "MatterDetails";
			this.colMatterDetail.Name = "colMatterDetail";
			this.colMatterDetail.OptionsColumn.ReadOnly = true;
			this.colMatterDetail.Visible = true;
			this.colMatterDetail.VisibleIndex = 2;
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
			// colAccountName
			// 
			this.colAccountName.FieldName = "AccountName";
			this.colAccountName.Name = "colAccountName";
			this.colAccountName.Visible = true;
			this.colAccountName.VisibleIndex = 3;
			// 
			// colCurrentBalance
			// 
			this.colCurrentBalance.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 DR;$0.00}";
			this.colCurrentBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colCurrentBalance.FieldName = "CurrentBalance";
			this.colCurrentBalance.Name = "colCurrentBalance";
			this.colCurrentBalance.Visible = true;
			this.colCurrentBalance.VisibleIndex = 5;
			// 
			// colPeriodBalance
			// 
			this.colPeriodBalance.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 DR;$0.00}";
			this.colPeriodBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colPeriodBalance.FieldName = "PeriodBalance";
			this.colPeriodBalance.Name = "colPeriodBalance";
			this.colPeriodBalance.Visible = true;
			this.colPeriodBalance.VisibleIndex = 6;
			// 
			// colAccountNumber
			// 
			this.colAccountNumber.FieldName = "AccountNumber";
			this.colAccountNumber.Name = "colAccountNumber";
			// 
			// colAccountType
			// 
			this.colAccountType.FieldName = "AccountType";
			this.colAccountType.Name = "colAccountType";
			this.colAccountType.Visible = true;
			this.colAccountType.VisibleIndex = 4;
			// 
			// colClientBillingAddress
			// 
			this.colClientBillingAddress.FieldName = "ClientBillingAddress";
			this.colClientBillingAddress.Name = "colClientBillingAddress";
			// 
			// colClientBillingEmail
			// 
			this.colClientBillingEmail.FieldName = "ClientBillingEmail";
			this.colClientBillingEmail.Name = "colClientBillingEmail";
			this.colClientBillingEmail.Visible = true;
			this.colClientBillingEmail.VisibleIndex = 7;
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
			this.selectionGridControl.Size = new System.Drawing.Size(631, 356);
			this.selectionGridControl.TabIndex = 1;
			this.selectionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectionGridView});
			// 
			// selectionGridView
			// 
			this.selectionGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.selectionGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.selectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.colDistributionProcessStatus,
            this.colAccountName1,
            this.colAccountNumber1,
            this.colCurrentBalance1,
            this.colPeriodBalance1,
            this.colClientBillingEmail1});
			this.selectionGridView.GridControl = this.selectionGridControl;
			this.selectionGridView.Name = "selectionGridView";
			this.selectionGridView.OptionsBehavior.Editable = false;
			this.selectionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.selectionGridView.OptionsSelection.MultiSelect = true;
			this.selectionGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.selectionGridView.OptionsView.ShowGroupPanel = false;
			this.selectionGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// gridColumn1
			// 
			this.gridColumn1.FieldName = "ClientName";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.ReadOnly = true;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			// 
			// gridColumn2
			// 
			this.gridColumn2.FieldName = "MatterDetails";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.ReadOnly = true;
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 2;
			// 
			// gridColumn3
			// 
			this.gridColumn3.FieldName = "MatterNumber";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.ReadOnly = true;
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 1;
			// 
			// colDistributionProcessStatus
			// 
			this.colDistributionProcessStatus.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.colDistributionProcessStatus.AppearanceCell.Options.UseFont = true;
			this.colDistributionProcessStatus.AppearanceCell.Options.UseTextOptions = true;
			this.colDistributionProcessStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colDistributionProcessStatus.Caption = "Progress";
			this.colDistributionProcessStatus.FieldName = "DistributionProcessStatus";
			this.colDistributionProcessStatus.Name = "colDistributionProcessStatus";
			this.colDistributionProcessStatus.Visible = true;
			this.colDistributionProcessStatus.VisibleIndex = 6;
			// 
			// colAccountName1
			// 
			this.colAccountName1.FieldName = "AccountName";
			this.colAccountName1.Name = "colAccountName1";
			this.colAccountName1.Visible = true;
			this.colAccountName1.VisibleIndex = 3;
			// 
			// colAccountNumber1
			// 
			this.colAccountNumber1.FieldName = "AccountNumber";
			this.colAccountNumber1.Name = "colAccountNumber1";
			// 
			// colCurrentBalance1
			// 
			this.colCurrentBalance1.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 DR;$0.00}";
			this.colCurrentBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colCurrentBalance1.FieldName = "CurrentBalance";
			this.colCurrentBalance1.Name = "colCurrentBalance1";
			this.colCurrentBalance1.Visible = true;
			this.colCurrentBalance1.VisibleIndex = 4;
			// 
			// colPeriodBalance1
			// 
			this.colPeriodBalance1.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 DR;$0.00}";
			this.colPeriodBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colPeriodBalance1.FieldName = "PeriodBalance";
			this.colPeriodBalance1.Name = "colPeriodBalance1";
			this.colPeriodBalance1.Visible = true;
			this.colPeriodBalance1.VisibleIndex = 5;
			// 
			// selectAllSimpleButton
			// 
			this.selectAllSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.selectAllSimpleButton.Location = new System.Drawing.Point(165, 419);
			this.selectAllSimpleButton.Name = "selectAllSimpleButton";
			this.selectAllSimpleButton.Size = new System.Drawing.Size(75, 23);
			this.selectAllSimpleButton.TabIndex = 8;
			this.selectAllSimpleButton.Text = "Select All";
			this.selectAllSimpleButton.Click += new System.EventHandler(this.selectAllSimpleButton_Click);
			// 
			// colClientBillingEmail1
			// 
			this.colClientBillingEmail1.FieldName = "ClientBillingEmail";
			this.colClientBillingEmail1.Name = "colClientBillingEmail1";
			// 
			// PrintControlledMoneyLedgerView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.selectAllSimpleButton);
			this.ListViewMode = ListViewModes.Selector;
			this.Name = "PrintControlledMoneyLedgerView";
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

		/// <summary>
		/// Designer-created controls. The search grid is bound to itemBindingSource and the
		/// selection grid to selectionBindingSource, and both bind rows as
		/// FormattedControlledMoneyLedger.
		/// </summary>
		private BarCheckItem issueControlledMoneyStatementBarCheckItem;
		private DevExpress.XtraGrid.GridControl mattersGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView mattersGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterDetail;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterName;
		private DevExpress.XtraGrid.GridControl selectionGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView selectionGridView;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn colDistributionProcessStatus;
		private DevExpress.XtraEditors.SimpleButton selectAllSimpleButton;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountName;
		private DevExpress.XtraGrid.Columns.GridColumn colCurrentBalance;
		private DevExpress.XtraGrid.Columns.GridColumn colPeriodBalance;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountName1;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn colCurrentBalance1;
		private DevExpress.XtraGrid.Columns.GridColumn colPeriodBalance1;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountType;
		private DevExpress.XtraGrid.Columns.GridColumn colClientBillingAddress;
		private DevExpress.XtraGrid.Columns.GridColumn colClientBillingEmail;
		private DevExpress.XtraGrid.Columns.GridColumn colClientBillingEmail1;
	}
}
