/*
 * Lets the user search matters, collect some of them into a selection list (or flag every match),
 * and hand them to a batch report process that builds one trust statement per matter. The
 * Presenter setter must run first: it wires the filter view, both grids and the printing options
 * view. OnLoad then reads config, which only OnApplySettings fills, and restores saved grid
 * layouts and printing options. The fields _selection, _mattersSelected and _SelectAll are shared
 * state. The select, deselect and select-all handlers change them, and the unbound grid column and
 * DistributableItems read them.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public partial class PrintTrustLedgerView : ItemListView, IBatchReportTaskView, IRibbonTabPageView
    {
        /// <summary>
        /// Set only through the Presenter setter; the methods below call it without a null check.
        /// </summary>
        private PrintTrustLedgerViewPresenter _presenter;
        private IPagedList<UIMatterAccountSummary> _searchResults = null;
        /// <summary>
        /// Bound to the selection grid by OnUpdateData; holds the matters the user has committed.
        /// </summary>
        private IList<UIMatterAccountSummary> _selection = null;
        /// <summary>
        /// Matter IDs of the rows in _selection. Used to skip duplicates on commit and to mark rows
        /// in the unbound column, so every add or remove on _selection is mirrored here.
        /// </summary>
        private HashSet<long> _mattersSelected = null;
        /// <summary>
        /// Null until OnApplySettings runs; OnLoad dereferences it.
        /// </summary>
        private PrintTrustLedgerViewConfig config;
        /// <summary>
        /// When true, commit and deselect events are ignored, the picked list stays empty, and
        /// DistributableItems asks the presenter for the matters.
        /// </summary>
        private bool _SelectAll = false;
        private PrintTrustLedgerPrintingView printingOptionsView;

        public PrintTrustLedgerView()
        {
            // Runs first so the resource captions below overwrite the designer captions; each pair
            // of columns shows the same field in the two grids.
            InitializeComponent();

            issueTrustStatementBarCheckItem.Caption = UIResources.IssueTrustStatement;
            colTrustBalance.Caption = gridColumn7.Caption = UIResources.TrustBalance;

            colLastTrustStatementSent.Caption = gridColumn5.Caption = UIResources.LastTrustStatementSent;
            colLastTrustLedgerActivity.Caption = gridColumn6.Caption = UIResources.LastTrustLedgerActivity;

            KeepDeselectButtonEnabled = true;

            mattersGridView.PopupMenuShowing += (s, e) =>
            {
                // The menu items are looked up by their localized caption, so a missing entry
                // yields null and is skipped instead of throwing.
                var removeMenuList = new List
                <DevExpress.XtraGrid.Localization.GridStringId>()
                {
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterAverage,
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterMin,
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterMax,
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterCount
                };
                foreach (DevExpress.XtraGrid.Localization.GridStringId id in removeMenuList)
                {
                    var item =
                        e.Menu.Items[DevExpress.XtraGrid.Localization.GridLocalizer.Active.GetLocalizedString(id)];
                    if (item != null)
                        e.Menu.Items.Remove(item);
                }
            };

            // Created here so OnUpdateData and the selection handlers never see a null list or
            // set.
            _selection = new LANBEREX.Infrastructure.Interface.ItemTrackingList<UIMatterAccountSummary>();
            _mattersSelected = new HashSet<long>();
        }

        /// <summary>
        /// The object builder injects a new presenter, and this setter does the view's wiring in
        /// one place.
        /// </summary>
        [CreateNew]
        public PrintTrustLedgerViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;

                // The filter view becomes the search bar; GetCriteria and OnPerformSearch cast its
                // criteria to PrintTrustLedgerFilterCriteria.
                var filterView = _presenter.WorkItem.SmartParts.AddNew<PrintTrustLedgerFilterView>();

                SearchBar = filterView;
                ItemXtraGridView = mattersGridView;
                SelectionXtraGridView = selectionGridView;
                ListViewMode = ListViewModes.ItemWithMulitpleSelection;

                printingOptionsView = _presenter.WorkItem.SmartParts.AddNew<PrintTrustLedgerPrintingView>();
                printingOptionsView.Dock = DockStyle.Bottom;
                buttonPanel.Controls.Add(printingOptionsView);

                // Re-added after the docked options view and brought to front so the button sits
                // above it in the panel's z-order.
                buttonPanel.Controls.Add(selectAllSimpleButton);
                selectAllSimpleButton.BringToFront();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                // Runs before the saved layouts are applied, so they are restored over whatever
                // the presenter sets up.
                _presenter.OnViewReady();

                if (config.SearchViewLayout != null)
                {
                    // Layout blobs come from OnSaveSettings; a failed restore is swallowed and the
                    // designer layout stays.
                    try { mattersGridView.RestoreLayoutFromStream(new MemoryStream(config.SearchViewLayout)); }
                    catch { }
                }
                if (config.SelectionViewLayout != null)
                {
                    try { selectionGridView.RestoreLayoutFromStream(new MemoryStream(config.SelectionViewLayout)); }
                    catch { }
                }
                // Options are restored only when both saved values exist.
                if (config.MarkStatementAsIssued != null)
                {
                    if (config.ShowReversals != null)
                    {
                        try { printingOptionsView.SetPrintTrustLedgerPrintingOptions(config.MarkStatementAsIssued.Value, config.ShowReversals.Value); }
                        catch { }
                    }
                }
            }
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            _presenter.FindMatters((PrintTrustLedgerFilterCriteria)e.SearchCriteria, e.PageInfo);
            xtraTabControl1.SelectedTabPage = searchTabPage;
        }

        public void OnUpdateData(AsyncListSource<UIMatterAccountSummary> matters)
        {
            // The async source replaces the designer binding; each call subscribes the
            // result-count handler to the new source.
            mattersGridControl.DataSource = matters;
            matters.TotalCountChanged += (s, e) => SetResultCount(e.Data);

            selectionBindingSource.DataSource = _selection;
            // Rebuilt from the list so the ID set matches the rows now bound to the selection
            // grid.
            _mattersSelected = new HashSet<long>(_selection.Select(sl => sl.MatterID).ToArray());
        }

        public IEnumerable<IDistributableItem> DistributableItems
        {

            get
            {
                // In select-all mode the presenter's search result is returned instead of the
                // picked list, which select-all has cleared; otherwise a copy is taken so later
                // edits to _selection do not change what is being distributed.
                if (_SelectAll == true)
                    return _presenter.FindMatters();
                else
                    return _selection.Cast<IDistributableItem>().ToList();
            }
        }

        public IDictionary<string, object> DistributionOptions
        {
            get
            {
                // A single entry tells the distribution process which item type these are.
                return new Dictionary<string, object>()
                {
                    {
                        "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType",
                        "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement"
                    }
                };
            }
        }

        /// <summary>
        /// Called once per item, possibly off the UI thread, so the tab switch is marshalled with
        /// Invoke. If building the report throws, the status is never set to Succeeded.
        /// </summary>
        void IBatchReportTaskView.Process(IDistributableItem item)
        {
            //grab trust statement
            if (InvokeRequired)
                this.Invoke(new Action(() => { xtraTabControl1.SelectedTabPage = selectedTabPage; }));

            var matter = (UIMatterAccountSummary)item;
            var report = _presenter.Process(matter, false);

            item.Distributable = report;
            // The title is the matter number, the trust statement caption and today's date as
            // yyyy-MM-dd, joined by hyphens.
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = string.Format("{0}-{1}-{2:yyyy-MM-dd}", matter.MatterNumber, UIResources.TrustStatement, DateTime.Today);
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = matter.MatterID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = matter.Inner.Matter.ClientID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Statement";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.Functions.LegalMatter;

            item.DistributionProcessStatus = DistributionProcessStatus.Succeeded;
        }

        void IBatchReportTaskView.Preview()
        {
            // Builds the report in preview mode for one matter and shows it without an email
            // message; with no highlighted row nothing happens.
            var matterItem = PreviewItem;
            if (matterItem != null)
            {
                var matter = (UIMatterAccountSummary)matterItem;
                var report = _presenter.Process(matter, true);

                _presenter.PrintingService.ShowPrintPreview(string.Format("{0}-{1}", matter.MatterNumber, "TS"), report, (EMailMessage)null);
            }            
        }

        private IDistributableItem PreviewItem
        {
            get
            {
                var sv2PageView = xtraTabControl1.SelectedTabPage;
                // The preview comes from the grid on the visible tab. Only the first highlighted
                // row that has been loaded is used, and with none nothing happens.
                var gridView = (sv2PageView.Equals(searchTabPage)) ? this.mattersGridView : this.selectionGridView;
                // OfType drops rows that are not UIMatterAccountSummary, such as async
                // placeholders not yet loaded.
                var selection = gridView.GetSelectedRows().Select(handle => gridView.GetRow(handle)).OfType<UIMatterAccountSummary>().ToArray();
                if (selection.Count() > 0)
                {
                    IDistributableItem item = selection.First();
                    return item;
                }

                return null;
            }
        }

        DevExpress.XtraBars.BarCheckItem IRibbonTabPageView.TabBarItem
        {
            get { return issueTrustStatementBarCheckItem; }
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
            // Falls back to an empty config so OnLoad's null checks on its properties still work.
            config = GetViewConfig<PrintTrustLedgerViewConfig>();
            if (config == null)
                config = new PrintTrustLedgerViewConfig();
        }

        protected override void OnSaveSettings()
        {
            // Both grid layouts are kept as byte arrays in the config, which OnLoad reads back.
            var searchViewMemoryStream = new MemoryStream();
            mattersGridView.SaveLayoutToStream(searchViewMemoryStream);
            var selectionViewMemoryStream = new MemoryStream();
            selectionGridView.SaveLayoutToStream(selectionViewMemoryStream);

            config.SearchViewLayout = searchViewMemoryStream.ToArray();
            config.SelectionViewLayout = selectionViewMemoryStream.ToArray();
            // GetOptions is called once per value, so each value is read from a separate options
            // object.
            config.MarkStatementAsIssued = printingOptionsView.GetOptions().MarkAsIssued;
            config.ShowReversals = printingOptionsView.GetOptions().ShowReversals;
            SaveViewConfig<PrintTrustLedgerViewConfig>(config);
        }

        /// <summary>
        /// Ignored in select-all mode. Only the first item is checked for a not-loaded placeholder;
        /// if it is one, the whole batch is skipped.
        /// </summary>
        protected override void OnItemSelectionCommit(SelectEventArgs e)
        {
            if (_SelectAll == false)
            {
                // Add ALL the selected items
                if(e.SelectedItems != null && e.SelectedItems.Length > 0 && e.SelectedItems[0].GetType() != typeof(DevExpress.Data.NotLoadedObject))
                {
                    // A matter whose IsSelected is already true is skipped. A matter whose ID is
                    // already in the set is marked selected but not added again.
                    foreach (UIMatterAccountSummary summary in e.SelectedItems.Cast<UIMatterAccountSummary>())
                    {
                        if (!summary.IsSelected)
                        {
                            summary.IsSelected = true;

                            if (!_mattersSelected.Contains(summary.MatterID))
                            {
                                _selection.Add(summary);
                                _mattersSelected.Add(summary.MatterID);
                            }
                        }
                    }

                    //Update Matter Grid for ALL the selection
                    mattersGridView.GetSelectedRows().ForEach(sr => mattersGridView.RefreshRow(sr));
                }
            }
        }

        protected override void OnItemDeselect(SelectEventArgs e)
        {
            if (_SelectAll == false)
            {
                // Each deselected summary is unmarked and removed from both the list and the ID
                // set, keeping the two in step.
                foreach (UIMatterAccountSummary summary in e.SelectedItems.Cast<UIMatterAccountSummary>())
                {
                    summary.IsSelected = false;
                    _selection.Remove(summary);
                    _mattersSelected.Remove(summary.MatterID);
                }

                // The loop above already removed the deselected rows from the bound list, so the
                // selection grid is refreshed to show the list as it now stands.
                selectionBindingSource.ResetBindings(false);

                // On the search tab only the highlighted rows need repainting. On the selection
                // tab the deselected rows have no handles in the matters grid, so the whole grid
                // is relaid out.
                if (xtraTabControl1.SelectedTabPage == searchTabPage)
                {
                    mattersGridView.GetSelectedRows().ForEach(sr => mattersGridView.RefreshRow(sr));
                }
                else if (xtraTabControl1.SelectedTabPage == selectedTabPage)
                {
                    mattersGridView.LayoutChanged();
                }
            }
        }

        private void selectAllSimpleButton_Click(object sender, EventArgs e)
        {
            // Toggles the mode. Both directions clear the picked list and its IDs, and the
            // selection tab and the select and deselect buttons are disabled while everything is
            // selected.
            _SelectAll = !_SelectAll;
            selectedTabPage.PageEnabled = !_SelectAll;
            EnableSelectButton = !_SelectAll;            
            EnableDeselectButton = !_SelectAll;

            if (_SelectAll)
            {
                selectAllSimpleButton.Text = "Deselect All";

                xtraTabControl1.SelectedTabPage = searchTabPage;

                _selection.ForEach(sl => sl.IsSelected = false);
                _selection.Clear();
                _mattersSelected.Clear();

                SetFilterDescription("all items selected.");
            }
            else
            {
                selectAllSimpleButton.Text = "Select All";

                _selection.ForEach(sl => sl.IsSelected = false);
                _selection.Clear();
                _mattersSelected.Clear();

                SetFilterDescription("0 items selected.");
            }

            // Forces the unbound selected column to be recomputed so the green fill follows the
            // new state.
            mattersGridView.LayoutChanged();
        }

        public PrintTrustLedgerPrintingOptions GetPrintOptions()
        {
            return printingOptionsView.GetOptions();
        }

        public void LoadCriteria(string criteria)
        {
            
        }

        public string GetCriteria()
        {
            // Serializes the search bar's current criteria; the cast fails if the search bar holds
            // another criteria type.
            return SerializationUtils.GetString((PrintTrustLedgerFilterCriteria)SearchBar.SearchCriteria);
        }

        public string ReportName
        {
            get { return "Trust Ledger Summary"; }
        }

        public string ReportDisplayName
        {
            get { return "Trust Ledger"; }
        }

        /// <summary>
        /// Supplies the unbound selected column, whose true value drives the green fill rule.
        /// </summary>
        private void mattersGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;

            // Only reads are handled; the column is read-only, so writes are not expected.
            if (e.Column.FieldName == "UnboundIsSelected" && e.IsGetData)
            {
                int handle = e.ListSourceRowIndex;
                object IsSelected = view.GetListSourceRowCellValue(handle, "IsSelected");
                object MatterID = view.GetListSourceRowCellValue(handle, "MatterID");

                 // A row whose IsSelected value is not IConvertible leaves e.Value unset. Example:
                 // IsSelected false, MatterID 42 in _mattersSelected, _SelectAll false gives true,
                 // so that row turns green.
                 if (IsSelected is IConvertible)
                 {
                     bool sel = Convert.ToBoolean(IsSelected) == true;
                     e.Value = sel || _mattersSelected.Contains(Convert.ToInt64(MatterID)) || _SelectAll == true;
                 }

            }

        }
    }
}
