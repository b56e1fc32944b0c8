/*
 * Lets the user search matters, move them into a selection list and run a batch that builds one
 * combined ledger report per chosen matter. The Presenter setter wires the filter bar and both
 * grids into the ItemListView base. Searches go to the presenter, which calls OnUpdateData back
 * with a page of results and the current selection. For the batch, DistributableItems supplies
 * either the manual selection or, in select-all mode, every matter from the presenter, and Process
 * builds and tags each report. Grid layouts are stored in a config object, which OnApplySettings
 * must create before OnLoad and OnSaveSettings read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class PrintCombinedLedgerView : ItemListView, IBatchReportTaskView, IRibbonTabPageView
    {
        /// <summary>
        /// Injected through the Presenter setter; every method below dereferences it without a null
        /// check.
        /// </summary>
        private PrintCombinedLedgerViewPresenter _presenter;
        /// <summary>
        /// The current page of search results, wrapped in an ItemTrackingList and bound to the
        /// matters grid.
        /// </summary>
        private IList<FormattedMatter> _searchResults;
        /// <summary>
        /// The same list object the presenter passed to OnUpdateData, so items added here land in
        /// that list. DistributableItems reads it when select-all is off.
        /// </summary>
        private IList<FormattedMatter> _selection;
        /// <summary>
        /// Never null after OnApplySettings runs; holds the two serialized grid layouts.
        /// </summary>
        private PrintCombinedLedgerViewConfig config;
        /// <summary>
        /// When true, manual select and deselect are ignored and the batch takes every matter the
        /// presenter finds rather than _selection.
        /// </summary>
        private bool _SelectAll;
        private IContainer components;
        private BarCheckItem issueCombinedLedgerBarCheckItem;
        private DevExpress.XtraGrid.GridControl mattersGridControl;
        private GridView mattersGridView;
        private DevExpress.XtraGrid.GridControl selectionGridControl;
        private GridView selectionGridView;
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

        public PrintCombinedLedgerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ObjectBuilder creates a new presenter and injects it here. The setter ties it to this
        /// view, then registers the filter view in the same work item.
        /// </summary>
        [CreateNew]
        public PrintCombinedLedgerViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;

                // The filter view becomes the search bar, so its criteria are what OnPerformSearch
                // and GetCriteria cast.
                PrintCombinedLedgerFilterView filterView = _presenter.WorkItem.SmartParts.AddNew<PrintCombinedLedgerFilterView>();
                SearchBar = filterView;

                ItemXtraGridView = mattersGridView;
                SelectionXtraGridView = selectionGridView;
                ListViewMode = ListViewModes.SelectMultipleMode;
            }
        }

        /// <summary>
        /// Design mode is skipped because neither the presenter nor the config exists there.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                _presenter.OnViewReady();
                // A null layout means none has been saved yet. A layout that fails to restore is
                // ignored, so the designer layout stays.
                if (config.SearchViewLayout != null)
                {
                    try
                    {
                        mattersGridView.RestoreLayoutFromStream(new MemoryStream(config.SearchViewLayout));
                    }
                    catch
                    {
                    }
                }

                if (config.SelectionViewLayout != null)
                {
                    try
                    {
                        selectionGridView.RestoreLayoutFromStream(new MemoryStream(config.SelectionViewLayout));
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Throws InvalidCastException unless the criteria came from the
        /// PrintCombinedLedgerFilterView search bar.
        /// </summary>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            _presenter.FindMatters((PrintCombinedLedgerFilterCriteria) e.SearchCriteria, e.PageInfo);
        }


        /// <summary>
        /// The presenter calls this back after a search with the page of results and the current
        /// selection.
        /// </summary>
        public void OnUpdateData(IPagedList<FormattedMatter> matters, IList<FormattedMatter> selection)
        {
            _searchResults = new ItemTrackingList<FormattedMatter>(matters);
            itemBindingSource.DataSource = _searchResults;
            // Passes page index, page size, rows on this page and total rows. For example, page 2
            // of size 50 showing 13 of 63 matters.
            SetPageInfo(new PageInfo(matters.PageIndex, matters.PageSize), matters.Count, matters.TotalCount);

            // Brings the search tab forward so the new results are visible.
            xtraTabControl1.SelectedTabPage = searchTabPage;
            selectionBindingSource.DataSource = _selection = selection;
        }

        public IEnumerable<IDistributableItem> DistributableItems
        {
            get
            {
                if (_SelectAll)
                {
                    // Select-all mode asks the presenter for the full match set instead of using
                    // the grids.
                    return _presenter.FindMatters();
                }

                // ToList takes a snapshot, so later edits to _selection do not change a batch
                // already being enumerated.
                return _selection.Cast<IDistributableItem>().ToList();
            }
        }

        /// <summary>
        /// Built afresh on each call. Its single entry tags the batch with the combined ledger
        /// report item type.
        /// </summary>
        public IDictionary<string, object> DistributionOptions
        {
            get
            {
                return new Dictionary<string, object>
                {
                    {"LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CombinedLedgerReport"}
                };
            }
        }

        /// <summary>
        /// May be called from a worker thread. The tab switch is marshalled to the UI thread, while
        /// report generation runs on the calling thread.
        /// </summary>
        void IBatchReportTaskView.Process(IDistributableItem item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => xtraTabControl1.SelectedTabPage = selectedTabPage));
            }

            // Every item must be a FormattedMatter or this cast throws.
            FormattedMatter matter = (FormattedMatter) item;
            CombinedMatterLedgerReport report = _presenter.Process(matter);

            item.Distributable = report;
            // The title is the matter number, then "-Combined Ledger Report-", then today's date
            // as yyyy-MM-dd. For matter M100 it starts "M100-Combined Ledger Report-".
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = string.Format("{0}-Combined Ledger Report-{1:yyyy-MM-dd}", matter.MatterNumber, DateTime.Now);
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = matter.MatterID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = matter.ClientID;
            // The item is marked ready only after the report has been attached as its
            // Distributable.
            item.DistributionProcessStatus = DistributionProcessStatus.ReadyToDistribute;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CombinedLedgerReport";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Report";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.Functions.Statement;
        }

        /// <summary>
        /// Builds and previews the report for one matter, titled as the matter number plus "-CL".
        /// Does nothing when no row is selected.
        /// </summary>
        void IBatchReportTaskView.Preview()
        {
            if (PreviewItem != null)
            {
                FormattedMatter matter = (FormattedMatter) PreviewItem;
                CombinedMatterLedgerReport report = _presenter.Process(matter);

                _presenter.PrintingService.ShowPrintPreview(string.Format("{0}-CL", matter.MatterNumber), report);
            }
        }

        private IDistributableItem PreviewItem
        {
            get
            {
                // Any tab other than the search tab reads from the selection grid.
                XtraTabPage selectedTabPage = xtraTabControl1.SelectedTabPage;

                GridView targetView = selectedTabPage.Equals(searchTabPage) ? mattersGridView : selectionGridView;
                FormattedMatter[] matters = targetView.GetSelectedRows().Select(handle => (FormattedMatter)targetView.GetRow(handle)).ToArray();

                if (matters.Count() <= 0)
                    return null;

                // With several rows selected, only the first one is previewed.
                IDistributableItem item = matters.First();
                return item;
            }
        }

        /// <summary>
        /// Supplies the ribbon check item that represents this page. The three page hooks below do
        /// nothing.
        /// </summary>
        BarCheckItem IRibbonTabPageView.TabBarItem => issueCombinedLedgerBarCheckItem;

        void IRibbonTabPageView.OnPageActivate()
        {
        }

        void IRibbonTabPageView.OnPageDeactivate()
        {
        }

        void IRibbonTabPageView.OnPageLoad()
        {
        }

        /// <summary>
        /// Falls back to a default config so OnLoad and OnSaveSettings always have an object to
        /// read.
        /// </summary>
        protected override void OnApplySettings()
        {
            config = GetViewConfig<PrintCombinedLedgerViewConfig>();
            if (config == null)
            {
                config = new PrintCombinedLedgerViewConfig();
            }
        }

        /// <summary>
        /// Serializes both grid layouts into the config, replacing any earlier ones, then persists
        /// it.
        /// </summary>
        protected override void OnSaveSettings()
        {
            MemoryStream ms = new MemoryStream();
            mattersGridView.SaveLayoutToStream(ms);

            MemoryStream ms2 = new MemoryStream();
            selectionGridView.SaveLayoutToStream(ms2);

            config.SearchViewLayout = ms.ToArray();
            config.SelectionViewLayout = ms2.ToArray();

            SaveViewConfig(config);
        }

        /// <summary>
        /// Ignored in select-all mode. Otherwise, for each committed matter, the selected rows are
        /// removed from the search grid and the matter is appended to _selection.
        /// </summary>
        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            if (!_SelectAll)
            {
                foreach (FormattedMatter item in e.SelectedItems)
                {
                    mattersGridView.DeleteSelectedRows();
                    _selection.Add(item);
                }
            }
        }

        /// <summary>
        /// Ignored in select-all mode. Otherwise it removes the selected rows from the selection
        /// grid without returning them to the search results.
        /// </summary>
        protected override void OnItemDeselect(SelectEventArgs e)
        {
            if (!_SelectAll)
            {
                foreach (FormattedMatter item in e.SelectedItems)
                {
                    selectionGridView.DeleteSelectedRows();
                }
            }
        }

        /// <summary>
        /// Each click flips the mode. While select-all is on, the selection tab and the select
        /// button are disabled and the search tab is shown.
        /// </summary>
        private void selectAllSimpleButton_Click(object sender, EventArgs e)
        {
            _SelectAll = !_SelectAll;
            selectedTabPage.PageEnabled = !_SelectAll;
            EnableSelectButton = !_SelectAll;
            if (_SelectAll)
            {
                selectAllSimpleButton.Text = "Deselect All";
                xtraTabControl1.SelectedTabPage = searchTabPage;
                return;
            }
            selectAllSimpleButton.Text = "Select All";
        }

        public void LoadCriteria(string criteria)
        {
        }

        /// <summary>
        /// Serializes the current search bar criteria, which must be
        /// PrintCombinedLedgerFilterCriteria.
        /// </summary>
        public string GetCriteria()
        {
            return SerializationUtils.GetString((PrintCombinedLedgerFilterCriteria)SearchBar.SearchCriteria);
        }

        /// <summary>
        /// The report path and display name identify this view's report to the batch host.
        /// </summary>
        public string ReportName
        {
            get { return "report://Accounting/CombinedMatterLedgerReport"; }
        }

        public string ReportDisplayName
        {
            get { return "Combined Matter Ledger"; }
        }

        /// <summary>
        /// Releases designer components before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grids, columns, ribbon item and button between BeginInit/EndInit and layout
        /// suspend/resume calls, so their settings apply together. Layouts restored in OnLoad may
        /// later override the column widths set here.
        /// </summary>
        private void InitializeComponent()
        {
            issueCombinedLedgerBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            mattersGridControl = new DevExpress.XtraGrid.GridControl();
            mattersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colClientName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colMatterNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatusDisplayName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            selectionGridControl = new DevExpress.XtraGrid.GridControl();
            selectionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colClientName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatusDisplayName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            colDistributionProcessStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            colMatterDetail = new DevExpress.XtraGrid.Columns.GridColumn();
            colMatterName = new DevExpress.XtraGrid.Columns.GridColumn();
            colMatterStatusName = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastTrustStatementSent = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastTrustLedgerActivity = new DevExpress.XtraGrid.Columns.GridColumn();
            colTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatusDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            selectAllSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            ((ISupportInitialize)itemBindingSource).BeginInit();
            dataGridViewPanel.SuspendLayout();
            ((ISupportInitialize)contextualRibbonControl).BeginInit();
            ((ISupportInitialize)selectionBindingSource).BeginInit();
            entityListPanel.SuspendLayout();
            ((ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            searchTabPage.SuspendLayout();
            selectedTabPage.SuspendLayout();
            ((ISupportInitialize)ValidationProvider).BeginInit();
            ((ISupportInitialize)ErrorProvider).BeginInit();
            ((ISupportInitialize)mattersGridControl).BeginInit();
            ((ISupportInitialize)mattersGridView).BeginInit();
            ((ISupportInitialize)selectionGridControl).BeginInit();
            ((ISupportInitialize)selectionGridView).BeginInit();
            SuspendLayout();
            // 
            // itemBindingSource
            // 
            itemBindingSource.DataSource = typeof(FormattedMatter);
            // 
            // dataGridViewPanel
            // 
            dataGridViewPanel.Controls.Add(mattersGridControl);
            dataGridViewPanel.Size = new Size(630, 356);
            // 
            // contextualRibbonControl
            // 
            contextualRibbonControl.ExpandCollapseItem.Id = 0;
            contextualRibbonControl.ExpandCollapseItem.Name = "";
            contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] { issueCombinedLedgerBarCheckItem });
            contextualRibbonControl.Location = new System.Drawing.Point(3, 26);
            contextualRibbonControl.MaxItemId = 8;
            contextualRibbonControl.Size = new Size(637, 0);
            // 
            // selectionBindingSource
            // 
            selectionBindingSource.DataSource = typeof(FormattedMatter);
            // 
            // entityListPanel
            // 
            entityListPanel.Size = new Size(637, 393);
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.SelectedTabPage = searchTabPage;
            xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            xtraTabControl1.Size = new Size(637, 387);
            xtraTabControl1.TabStop = true;
            // 
            // searchTabPage
            // 
            searchTabPage.Size = new Size(631, 358);
            searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            selectedTabPage.Controls.Add(selectionGridControl);
            selectedTabPage.PageVisible = true;
            selectedTabPage.Size = new Size(631, 358);
            selectedTabPage.Text = "Selection (0)";
            // 
            // issueCombinedLedgerBarCheckItem
            // 
            issueCombinedLedgerBarCheckItem.Caption = "Combined Ledger Report";
            issueCombinedLedgerBarCheckItem.Glyph = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
            issueCombinedLedgerBarCheckItem.Id = 7;
            issueCombinedLedgerBarCheckItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
            issueCombinedLedgerBarCheckItem.Name = "issueCombinedLedgerBarCheckItem";
            issueCombinedLedgerBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // mattersGridControl
            // 
            mattersGridControl.DataSource = itemBindingSource;
            mattersGridControl.Dock = DockStyle.Fill;
            mattersGridControl.Location = new System.Drawing.Point(0, 0);
            mattersGridControl.MainView = mattersGridView;
            mattersGridControl.MenuManager = contextualRibbonControl;
            mattersGridControl.Name = "mattersGridControl";
            mattersGridControl.ShowOnlyPredefinedDetails = true;
            mattersGridControl.Size = new Size(630, 356);
            mattersGridControl.TabIndex = 0;
            mattersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { mattersGridView });
            // 
            // mattersGridView
            // 
            mattersGridView.Appearance.EvenRow.BackColor = Color.WhiteSmoke;
            mattersGridView.Appearance.EvenRow.Options.UseBackColor = true;
            mattersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colClientName1, colMatterNumber, colDetails, colStatusDisplayName1 });
            mattersGridView.GridControl = mattersGridControl;
            mattersGridView.Name = "mattersGridView";
            mattersGridView.OptionsBehavior.Editable = false;
            mattersGridView.OptionsView.EnableAppearanceEvenRow = true;
            mattersGridView.OptionsView.ShowGroupPanel = false;
            mattersGridView.OptionsView.ShowVertLines = false;
            // 
            // colClientName1
            // 
            colClientName1.FieldName = "ClientName";
            colClientName1.Name = "colClientName1";
            colClientName1.Visible = true;
            colClientName1.VisibleIndex = 0;
            colClientName1.Width = 123;
            // 
            // colMatterNumber
            // 
            colMatterNumber.FieldName = "MatterNumber";
            colMatterNumber.Name = "colMatterNumber";
            colMatterNumber.Visible = true;
            colMatterNumber.VisibleIndex = 1;
            colMatterNumber.Width = 117;
            // 
            // colDetails
            // 
            colDetails.FieldName = "Details";
            colDetails.Name = "colDetails";
            colDetails.Visible = true;
            colDetails.VisibleIndex = 2;
            colDetails.Width = 442;
            // 
            // colStatusDisplayName1
            // 
            colStatusDisplayName1.FieldName = "StatusDisplayName";
            colStatusDisplayName1.Name = "colStatusDisplayName1";
            colStatusDisplayName1.Visible = true;
            colStatusDisplayName1.VisibleIndex = 3;
            colStatusDisplayName1.Width = 106;
            // 
            // selectionGridControl
            // 
            selectionGridControl.DataSource = selectionBindingSource;
            selectionGridControl.Dock = DockStyle.Fill;
            selectionGridControl.Location = new System.Drawing.Point(0, 0);
            selectionGridControl.MainView = selectionGridView;
            selectionGridControl.MenuManager = contextualRibbonControl;
            selectionGridControl.Name = "selectionGridControl";
            selectionGridControl.ShowOnlyPredefinedDetails = true;
            selectionGridControl.Size = new Size(631, 358);
            selectionGridControl.TabIndex = 1;
            selectionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { selectionGridView });
            // 
            // selectionGridView
            // 
            selectionGridView.Appearance.EvenRow.BackColor = Color.WhiteSmoke;
            selectionGridView.Appearance.EvenRow.Options.UseBackColor = true;
            selectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colClientName2, colMatterNumber1, colDetails1, colStatusDisplayName2, colDistributionProcessStatus });
            selectionGridView.GridControl = selectionGridControl;
            selectionGridView.Name = "selectionGridView";
            selectionGridView.OptionsBehavior.Editable = false;
            selectionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            selectionGridView.OptionsSelection.MultiSelect = true;
            selectionGridView.OptionsView.EnableAppearanceEvenRow = true;
            selectionGridView.OptionsView.ShowGroupPanel = false;
            selectionGridView.OptionsView.ShowVertLines = false;
            // 
            // colClientName2
            // 
            colClientName2.FieldName = "ClientName";
            colClientName2.Name = "colClientName2";
            colClientName2.Visible = true;
            colClientName2.VisibleIndex = 0;
            colClientName2.Width = 116;
            // 
            // colMatterNumber1
            // 
            colMatterNumber1.FieldName = "MatterNumber";
            colMatterNumber1.Name = "colMatterNumber1";
            colMatterNumber1.Visible = true;
            colMatterNumber1.VisibleIndex = 1;
            colMatterNumber1.Width = 112;
            // 
            // colDetails1
            // 
            colDetails1.FieldName = "Details";
            colDetails1.Name = "colDetails1";
            colDetails1.Visible = true;
            colDetails1.VisibleIndex = 2;
            colDetails1.Width = 278;
            // 
            // colStatusDisplayName2
            // 
            colStatusDisplayName2.FieldName = "StatusDisplayName";
            colStatusDisplayName2.Name = "colStatusDisplayName2";
            colStatusDisplayName2.Visible = true;
            colStatusDisplayName2.VisibleIndex = 3;
            colStatusDisplayName2.Width = 137;
            // 
            // colDistributionProcessStatus
            // 
            colDistributionProcessStatus.FieldName = "DistributionProcessStatus";
            colDistributionProcessStatus.Name = "colDistributionProcessStatus";
            colDistributionProcessStatus.Visible = true;
            colDistributionProcessStatus.VisibleIndex = 4;
            colDistributionProcessStatus.Width = 145;
            // 
            // colClientName
            // 
            colClientName.FieldName = "ClientName";
            colClientName.Name = "colClientName";
            colClientName.OptionsColumn.ReadOnly = true;
            colClientName.Visible = true;
            colClientName.VisibleIndex = 0;
            colClientName.Width = 66;
            // 
            // colMatterDetail
            // 
            colMatterDetail.FieldName = "MatterDetail";
            colMatterDetail.Name = "colMatterDetail";
            colMatterDetail.OptionsColumn.ReadOnly = true;
            colMatterDetail.Visible = true;
            colMatterDetail.VisibleIndex = 1;
            colMatterDetail.Width = 216;
            // 
            // colMatterName
            // 
            colMatterName.FieldName = "MatterNumber";
            colMatterName.Name = "colMatterName";
            colMatterName.OptionsColumn.ReadOnly = true;
            colMatterName.Visible = true;
            colMatterName.VisibleIndex = 1;
            colMatterName.Width = 62;
            // 
            // colMatterStatusName
            // 
            colMatterStatusName.FieldName = "MatterStatusName";
            colMatterStatusName.Name = "colMatterStatusName";
            colMatterStatusName.OptionsColumn.ReadOnly = true;
            colMatterStatusName.Visible = true;
            colMatterStatusName.VisibleIndex = 3;
            colMatterStatusName.Width = 64;
            // 
            // colLastTrustStatementSent
            // 
            colLastTrustStatementSent.Caption = "Last Trust Statement Sent";
            colLastTrustStatementSent.FieldName = "LastTrustStatementSent";
            colLastTrustStatementSent.Name = "colLastTrustStatementSent";
            colLastTrustStatementSent.OptionsColumn.ReadOnly = true;
            colLastTrustStatementSent.Visible = true;
            colLastTrustStatementSent.VisibleIndex = 4;
            colLastTrustStatementSent.Width = 64;
            // 
            // colLastTrustLedgerActivity
            // 
            colLastTrustLedgerActivity.Caption = "Last Trust Ledger Activity";
            colLastTrustLedgerActivity.FieldName = "LastTrustLedgerActivity";
            colLastTrustLedgerActivity.Name = "colLastTrustLedgerActivity";
            colLastTrustLedgerActivity.OptionsColumn.ReadOnly = true;
            colLastTrustLedgerActivity.Visible = true;
            colLastTrustLedgerActivity.VisibleIndex = 5;
            colLastTrustLedgerActivity.Width = 73;
            // 
            // colTrustBalance
            // 
            colTrustBalance.Caption = "Trust Balance";
            colTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            colTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colTrustBalance.FieldName = "TrustBalance";
            colTrustBalance.Name = "colTrustBalance";
            colTrustBalance.OptionsColumn.ReadOnly = true;
            colTrustBalance.Visible = true;
            colTrustBalance.VisibleIndex = 4;
            colTrustBalance.Width = 64;
            // 
            // colStatusDisplayName
            // 
            colStatusDisplayName.FieldName = "StatusDisplayName";
            colStatusDisplayName.Name = "colStatusDisplayName";
            colStatusDisplayName.Visible = true;
            colStatusDisplayName.VisibleIndex = 3;
            colStatusDisplayName.Width = 162;
            // 
            // selectAllSimpleButton
            // 
            selectAllSimpleButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            selectAllSimpleButton.Location = new System.Drawing.Point(165, 419);
            selectAllSimpleButton.Name = "selectAllSimpleButton";
            selectAllSimpleButton.Size = new Size(75, 23);
            selectAllSimpleButton.TabIndex = 9;
            selectAllSimpleButton.Text = "Select All";
            selectAllSimpleButton.Click += selectAllSimpleButton_Click;
            // 
            // PrintCombinedLedgerView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(selectAllSimpleButton);
            ListViewMode = ListViewModes.SelectMultipleMode;
            Name = "PrintCombinedLedgerView";
            ShowBottomButtons = true;
            Size = new Size(643, 448);
            Controls.SetChildIndex(contextualRibbonControl, 0);
            Controls.SetChildIndex(entityListPanel, 0);
            Controls.SetChildIndex(selectAllSimpleButton, 0);
            ((ISupportInitialize)itemBindingSource).EndInit();
            dataGridViewPanel.ResumeLayout(false);
            ((ISupportInitialize)contextualRibbonControl).EndInit();
            ((ISupportInitialize)selectionBindingSource).EndInit();
            entityListPanel.ResumeLayout(false);
            ((ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            searchTabPage.ResumeLayout(false);
            selectedTabPage.ResumeLayout(false);
            ((ISupportInitialize)ValidationProvider).EndInit();
            ((ISupportInitialize)ErrorProvider).EndInit();
            ((ISupportInitialize)mattersGridControl).EndInit();
            ((ISupportInitialize)mattersGridView).EndInit();
            ((ISupportInitialize)selectionGridControl).EndInit();
            ((ISupportInitialize)selectionGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
