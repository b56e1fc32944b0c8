/*
 * Hosts the work item entry screen: an entry list (with an optional schedule tab), a month
 * calendar, a matter account summary and three target charts inside a left dock panel, plus a
 * ribbon page of filters. The filter state lives in the filter fields; ribbon, calendar and
 * selector handlers change it and call LoadData, which pushes the filters into the list view and
 * asks the presenter to rebuild calendar and target data. The presenter answers through
 * UpdateData, OnUpdateData and UpdateView, which refill the summary labels, repaint the calendar
 * and redraw the charts. The presenter must be injected before OnLoad runs, and OnApplySettings
 * must load the view config before any chart-mode or dock-visibility handler fires, since those
 * handlers write into it. LoadData does nothing until OnLoad has finished setting up, so events
 * raised during setup cannot trigger loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;

using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The default view for the work item entry.
    /// This view allows both timesheet entries and cost recovery
    /// reports to be created.
    /// </summary>
    [SmartPart]
    public class WorkItemEntryView : BaseView, IWorkItemEntryView
    {
        /// <summary>
        /// Created through the work item's SmartParts in OnLoad, so it is null before then;
        /// OnClosing unsubscribes, removes and disposes it.
        /// </summary>
        private WorkItemEntryListView entryListView;
        /// <summary>
        /// Always created in OnLoad and placed on the Schedule tab; LoadData hands it to the list
        /// view on every load.
        /// </summary>
        private WorkItemSchedulerForm _recordedTimeScheduler;
        /// <summary>
        /// Set only by OnUpdateData; while it is null the calendar draws every day with default
        /// styling.
        /// </summary>
        private WorkItemEntryViewPresenter.CalendarInfo calendarInfo;
        private IList<RibbonPageGroup> ribbonPageGroups;
        /// <summary>
        /// Points at whichever of feeTargetChart or nonFeeTargetChart currently serves as the
        /// non-budget chart; OnUpdateData switches it depending on whether a daily chargeable
        /// target exists.
        /// </summary>
        private ChartControl nonBudgetTargetChart;
        /// <summary>
        /// Loaded in OnApplySettings; the chart-mode and dock-visibility handlers write into it,
        /// and OnSaveSettings persists it.
        /// </summary>
        private WorkItemEntryViewConfig _explorerDockPanelConfig;
        /// <summary>
        /// Wraps the employee search lookup editor and raises ItemSelectionCommitted when a choice
        /// is confirmed.
        /// </summary>
        private EmployeeSelector _employeeSelector;

        /// <summary>
        /// Set only from the selected entry's matter in filterByMatterButton_Click; it stays null
        /// until then.
        /// </summary>
        private long? filterMatterId;
        /// <summary>
        /// Lower bound of the date filter; null together with filterMaxDate when the Selected Day
        /// filter is off.
        /// </summary>
        private DateTime? filterMinDate;
        /// <summary>
        /// Inclusive last day of the date filter, derived in ChangeDate as the calendar's
        /// SelectionEnd minus one day.
        /// </summary>
        private DateTime? filterMaxDate;
        /// <summary>
        /// Employee whose entries are loaded; starts as the signed-in identity's employee and is
        /// replaced by the biller editor or the employee selector.
        /// </summary>
        private long filterEmployeeId;
        /// <summary>
        /// When true, LoadData asks for pending items only.
        /// </summary>
        private bool filterPendingOnly;

        /// <summary>
        /// Becomes true only in OnLoad's finally block; LoadData returns at once until then.
        /// </summary>
        private bool isViewReady;
        /// <summary>
        /// Copied from the presenter in OnLoad; decides whether the list sits in a tab next to the
        /// schedule or directly in the panel.
        /// </summary>
        private bool enabledScheduleView;
        /// <summary>
        /// Debounce timer for calendar changes; each change restarts it, so ChangeDate runs only
        /// after 500 ms without further changes.
        /// </summary>
        private Timer dateChangeDelay;
        /// <summary>
        /// Re-entry guard for ChangeDate, held for the duration of its LoadData call.
        /// </summary>
        private bool inMonthCalendar_DateChanged = false;

        /// <summary>
        /// Injected through the Presenter setter; almost every method dereferences it.
        /// </summary>
        private WorkItemEntryViewPresenter _presenter;

        /// <summary>
        /// Container for components created with it, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel matterSummaryLayoutPanel;
        private System.Windows.Forms.Panel feeTargetPanel;
        private System.Windows.Forms.Panel calendarPanel;
        private System.Windows.Forms.Panel workItemEntryListViewPanel;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage workItemFeatureRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup filterRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem selectedDayBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem pendingEntryFilterBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory workItemRibbonPageCategory;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel explorerDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        private DevExpress.XtraBars.BarEditItem billerFilterBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit billerLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraScheduler.UI.RepositoryItemMonth repositoryItemMonth1;
        private DevExpress.XtraScheduler.UI.RepositoryItemMonth repositoryItemMonth2;
        private DevExpress.XtraCharts.ChartControl feeTargetChart;
        private System.Windows.Forms.BindingSource chartBindingSource;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private System.Windows.Forms.BindingSource matterBindingSource;
        private DevExpress.XtraEditors.LabelControl matterTitleLabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl officeBalanceLabelControl;
        private DevExpress.XtraEditors.LabelControl trustBalanceLabelControl;
        private DevExpress.XtraEditors.LabelControl officeBalanceValueControl;
        private DevExpress.XtraEditors.LabelControl trustBalanceValueControl;
        private DevExpress.XtraEditors.LabelControl disbursementLabel;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl totalFeesLabel;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraCharts.ChartControl nonFeeTargetChart;
        private DevExpress.XtraBars.PopupMenu chartPopupMenu;
        private DevExpress.XtraBars.BarButtonItem chartDailyTargetUnitsBarButton;
        private DevExpress.XtraBars.BarButtonItem chartBudgetAmountBarButton;
        private DevExpress.XtraCharts.ChartControl budgetTargetChart;
        private DevExpress.XtraEditors.Controls.CalendarControl monthCalendar;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit employeeSearchLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemSearchLookUpEdit1View;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;

        public WorkItemEntryView()
        {
            InitializeComponent();

            // Created disabled; monthCalendar_EditDateModified starts it, and ChangeDate runs on
            // each tick, where its early-return check makes ticks after the first do nothing while
            // the selection is unchanged.
            dateChangeDelay = new Timer();
            dateChangeDelay.Enabled = false;
            dateChangeDelay.Tick += new EventHandler(ChangeDate);

            ribbonPageGroups = new List<RibbonPageGroup>();

            // Each time the bound OfficeBalance value is formatted for display, it is passed
            // through the debit-positive currency resource format.
            officeBalanceValueControl.DataBindings["Text"].Format += (s, e) =>
            {
                e.Value = string.Format(FormatResources.CurrencyDebitPositive, e.Value);
            };
            // Replaces the label text set in InitializeComponent with the resource text plus a
            // colon.
            officeBalanceLabelControl.Text = UIResources.OfficeBalance + ":";

            // Trust balance is shown with the credit-positive currency resource format instead.
            trustBalanceValueControl.DataBindings["Text"].Format += (s, e) =>
            {
                e.Value = string.Format(FormatResources.CurrencyCreditPositive, e.Value);
            };
            trustBalanceLabelControl.Text = UIResources.TrustBalance + ":";

            // Starting state: the hours-only chart is the visible non-budget chart and the budget
            // chart is hidden; OnApplySettings and OnUpdateData may change both.
            nonBudgetTargetChart = nonFeeTargetChart;
            nonFeeTargetChart.Visible = true;
            budgetTargetChart.Visible = false;
        }

        /// <summary>
        /// The object builder creates a new presenter and assigns it here; the setter links it back
        /// to this view, which OnLoad and ShowChart rely on.
        /// </summary>
        [CreateNew]
        public WorkItemEntryViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Loads the persisted config and shows the chart it selects, pressing the matching popup
        /// button. ShowChart also asks the presenter for fresh calendar data, so the presenter must
        /// already be set.
        /// </summary>
        protected override void OnApplySettings()
        {
            this._explorerDockPanelConfig = this.GetViewConfig<WorkItemEntryViewConfig>();

            if (this._explorerDockPanelConfig.ShowBudgetTargets)
            {
                this.ShowChart(this.budgetTargetChart);
                this.chartBudgetAmountBarButton.Down = true;
                // Returning here keeps the non-budget branch below from overriding the budget
                // choice.
                return;
            }

            this.ShowChart(this.nonBudgetTargetChart);
            this.chartDailyTargetUnitsBarButton.Down = true;
        }

        protected override void OnSaveSettings()
        {
            // Save the current explorer configuration
            // Take note that the config could be null 
            // because this view was not loaded before
            if (this._explorerDockPanelConfig != null)
            {
                this.SaveViewConfig<WorkItemEntryViewConfig>(this._explorerDockPanelConfig);
            }
        }

        /// <summary>
        /// Runs its setup only once; later OnLoad calls return before touching base.OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (HasLoaded)
                return;
            base.OnLoad(e);

            try
            {
                SuspendLayout();

                //Set Defaults
                filterMaxDate = filterMinDate = DateTime.Today;
                // Default employee filter is the current identity's employee; the default date
                // range is the single day today.
                filterEmployeeId = _presenter.Identity.Employee.EmployeeID;

                //Add Ribbon
                WorkItem.UIExtensionSites["ContextualMainMenu"].Add(workItemFeatureRibbonPage);
                // Registers the page's group collection as a UI extension site so other modules
                // can add ribbon groups to this page.
                _presenter.WorkItem.UIExtensionSites.RegisterSite("UI:WorkItemEntryPageGroups", new RibbonPageGroupCollectionUIAdapter(workItemFeatureRibbonPage.Groups));

                //Create List View
                entryListView = _presenter.WorkItem.SmartParts.AddNew<WorkItemEntryListView>();
                entryListView.SetContextMode(DateTime.Today);

                enabledScheduleView = _presenter.EnableScheduleView;

                // With the schedule enabled, the list goes into the Timesheets tab; otherwise it
                // is added straight to the panel and the tab control is hidden.
                if (enabledScheduleView)
                {
                    xtraTabPage1.Controls.Add(entryListView);
                }
                else
                {
                    workItemEntryListViewPanel.Controls.Add(entryListView);

                    xtraTabControl1.Visible = false;
                }

                entryListView.Dock = DockStyle.Fill;

                // The scheduler is built in both cases, but its tab is shown only when the
                // schedule view is enabled.
                _recordedTimeScheduler = new WorkItemSchedulerForm();
                _recordedTimeScheduler.Dock = DockStyle.Fill;
                xtraTabPage2.Controls.Add(_recordedTimeScheduler);
                xtraTabPage2.PageVisible = enabledScheduleView;

                // Selecting an entry drives the matter summary; the handler is removed again in
                // OnClosing.
                entryListView.SelectedEntryChanged += entryListView_SelectedEntryChanged;

                //Initialize Employee Selector
                _employeeSelector = new EmployeeSelector(employeeSearchLookUpEdit);
                // Adding the selector to the work item's Items collection places it in the work
                // item's scope.
                _presenter.WorkItem.Items.Add(_employeeSelector);
                _employeeSelector.ItemSelectionCommitted += EmployeeSelector_ItemSelectionCommitted;

                //Apply initial filters
                monthCalendar.DateTime = filterMinDate.Value;
                // Raises EditValueChanged, but the handler's LoadData is still a no-op because
                // isViewReady is false here.
                billerFilterBarEditItem.EditValue = new FormattedEmployee(BDIdentity.GetCurrent().Employee);
                // The employee filter is shown only to users the presenter allows to manage other
                // people's entries.
                billerFilterBarEditItem.Visibility = _presenter.CanManageOthersEntries ?
                    BarItemVisibility.Always : BarItemVisibility.Never;

                // Scales the designed width by the display scaling factor; for example a 250-pixel
                // panel at a factor of 1.5 becomes 375 pixels.
                explorerDockPanel.Width = (int)(explorerDockPanel.Width * GraphicsUtil.GetScalingFactor());
                // Restores the saved dock visibility, falling back to enum value 0 when none is
                // stored; changing it raises VisibilityChanged, which writes the value back into
                // the config and saves it.
                explorerDockPanel.Visibility = (DockVisibility)(this.GetViewConfig<WorkItemEntryViewConfig>().WorkItemExplorerDockVisibility ?? 0);

                _presenter.OnViewReady();
            }
            finally
            {
                // The finally block marks the view ready even if setup throws, but in that case
                // the exception skips the first LoadData below.
                ResumeLayout(true);
                isViewReady = true;
            }

            // First load, using the defaults set above.
            LoadData();
        }

        /// <summary>
        /// The close continues only if neither the base class nor the list view's QueryClosing
        /// cancels it; only then is the list view detached and disposed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (!e.Cancel)
            {
                entryListView.QueryClosing(e);
            }

            if (!e.Cancel)
            {
                entryListView.SelectedEntryChanged -= entryListView_SelectedEntryChanged;
                _presenter.WorkItem.SmartParts.Remove(entryListView);
                entryListView.Dispose();
            }
        }

        public override RibbonPageCategory ContextualRibbonPageCategory
        {
            get { return null; }
        }

        /// <summary>
        /// The binding source feeds both employee lookup repository items.
        /// </summary>
        public void UpdateEmployeeList(IList<FormattedEmployee> employees)
        {
            employeeBindingSource.DataSource = employees;
        }

        /// <summary>
        /// Setting the editor value raises EditValueChanged, which reloads data for that employee.
        /// </summary>
        void IWorkItemEntryView.UpdateView(FormattedEmployee employee)
        {
            billerFilterBarEditItem.EditValue = employee;
        }

        void IWorkItemEntryView.UpdateData(SummarisedFormattedMatter summarisedMatter)
        {
            // With no matter or no account summary, the bindings show the empty summary; the title
            // label keeps its previous text.
            if (summarisedMatter == null || summarisedMatter.MatterAccountSummary == null)
            {
                matterBindingSource.DataSource = UIMatterAccountSummary.Empty;
                return;
            }

            matterTitleLabelControl.Text = string.Format("Matter: {0} ({1})",
                summarisedMatter.MatterNumber,
                summarisedMatter.Details);

            UIMatterAccountSummary summary = summarisedMatter.MatterAccountSummary;
            matterBindingSource.DataSource = summary;

            bool disbursementExceedsEstimate, feeExceedsEstimate;
            // The ratio test runs only when the estimate is above zero, so there is no division by
            // zero. For example, expenses of 1200 against an estimate of 1000 give 1.2, which
            // turns the label red if the configured threshold is below 1.2.
            disbursementExceedsEstimate = summary.EstimatedDisbursement.HasValue &&
                summary.EstimatedDisbursement.GetValueOrDefault() > 0 &&
                    ((summary.TotalExpenses / summary.EstimatedDisbursement) > (decimal)_presenter.AccountingConfig.DisbursementEstimateWarnThreshold);

            feeExceedsEstimate = summary.EstimatedFee.HasValue &&
                summary.EstimatedFee.GetValueOrDefault() > 0 &&
                    ((summary.TotalFees / summary.EstimatedFee) > (decimal)_presenter.AccountingConfig.FeeEstimateWarnThreshold);

            //Set Color
            totalFeesLabel.ForeColor = feeExceedsEstimate ? Color.Red: SystemColors.ControlText;
            disbursementLabel.ForeColor = disbursementExceedsEstimate ? Color.Red : SystemColors.ControlText;
        }

        /// <summary>
        /// Presenter callback with calendar and target data; it may arrive after the view is
        /// closed, hence the disposed check.
        /// </summary>
        void IWorkItemEntryView.OnUpdateData(WorkItemEntryViewPresenter.CalendarInfo calendarInfo, FeeTargetSummary summary)
        {
            if (this.IsDisposed)
            {
                return;
            }

            this.calendarInfo = calendarInfo;
            // Forces a repaint so monthCalendar_CustomDrawDayNumberCell reads the new
            // calendarInfo.
            monthCalendar.Refresh();

            if (summary == null)
                summary = new FeeTargetSummary();

            // Captured before any visibility changes, so the user's budget/non-budget choice
            // survives the switching below.
            bool showBudgetTargets = budgetTargetChart.Visible;
            // A daily chargeable target of exactly zero selects the hours-only chart; any other
            // value selects the target-percentage chart.
            bool useNonFeeTarget = summary.DailyChargeableTarget == 0m;

            feeTargetChart.Visible = !(nonFeeTargetChart.Visible = useNonFeeTarget);
            if (useNonFeeTarget)
            {
                nonBudgetTargetChart = nonFeeTargetChart;

                SeriesPoint[] chargeablePoints;
                SeriesPoint[] nonChargeablePoints;

                chargeablePoints = new SeriesPoint[] {
                    new SeriesPoint("A", (double)summary.DayToDateChargeable),
                    new SeriesPoint("B", (double)summary.WeekToDateChargeable),
                    new SeriesPoint("C", (double)summary.MonthToDateChargeable),
                };

                nonChargeablePoints = new SeriesPoint[] {
                    new SeriesPoint("A", (double)summary.DayToDateNonChargeable),
                    new SeriesPoint("B", (double)summary.WeekToDateNonChargeable),
                    new SeriesPoint("C", (double)summary.MonthToDateNonChargeable),
                };

                // The secondary X axis runs from 0 to 3, so labels at 0.5, 1.5 and 2.5 sit centred
                // over the today, week and month bars. For example, 5.0 chargeable plus 1.5
                // non-chargeable hours today gives the label "6.5h".
                SecondaryAxisX customLabels = ((XYDiagram)nonFeeTargetChart.Diagram).SecondaryAxesX[0];
                customLabels.Visible = true;
                
                customLabels.CustomLabels.Clear();
                customLabels.CustomLabels.AddRange(new CustomAxisLabel[] {
                    new CustomAxisLabel(string.Format("{0:n1}h", summary.DayToDateChargeable + summary.DayToDateNonChargeable), 0.5),
                    new CustomAxisLabel(string.Format("{0:n1}h", summary.WeekToDateChargeable + summary.WeekToDateNonChargeable), 1.5),
                    new CustomAxisLabel(string.Format("{0:n1}h", summary.MonthToDateChargeable + summary.MonthToDateNonChargeable), 2.5),});
                
                // Series order must match InitializeComponent: index 0 is Chargeable and index 1
                // is Non-Chargeable.
                Series chargeableSeries = nonFeeTargetChart.Series[0];
                Series nonChargeableSeries = nonFeeTargetChart.Series[1];

                chargeableSeries.Points.Clear();
                chargeableSeries.Points.AddRange(chargeablePoints);
                nonChargeableSeries.Points.Clear();
                nonChargeableSeries.Points.AddRange(nonChargeablePoints);
                nonFeeTargetChart.RefreshData();
            }
            else
            {
                nonBudgetTargetChart = feeTargetChart;
                PopulateTargetBasedChart(summary, feeTargetChart);
            }

            nonBudgetTargetChart.Visible = !showBudgetTargets;
            // The budget chart is refilled on every update, whether or not it is visible.
            PopulateBudgetBasedChart(summary, budgetTargetChart);
        }
        
        /// <summary>
        /// Fills a five-series full-stacked chart. Group A stacks chargeable hours with the
        /// chargeable shortfall, group B does the same for non-chargeable hours, and group C holds
        /// the total. A shortfall is target minus done, floored at 0. For example, a daily target
        /// of 6 with 4.5 done leaves 1.5, so the bar fills 4.5 / 6 = 75% of the 0–1 axis; with 7
        /// done the shortfall is 0 and the bar is full.
        /// </summary>
        private static void PopulateTargetBasedChart(FeeTargetSummary summary, ChartControl chart)
        {
            SeriesPoint[] chargeableRemainingPoints;
            SeriesPoint[] nonChargeableRemainingPoints;
            SeriesPoint[] chargeablePoints;
            SeriesPoint[] nonChargeablePoints;
            SeriesPoint[] totalPoints;

            chargeableRemainingPoints = new SeriesPoint[] {
                new SeriesPoint("A", Math.Max(0, (double)(summary.DailyChargeableTarget - summary.DayToDateChargeable))),
                new SeriesPoint("B", Math.Max(0, (double)(summary.WeeklyChargeableTarget - summary.WeekToDateChargeable))),
                new SeriesPoint("C", Math.Max(0, (double)(summary.MonthlyChargeableTarget - summary.MonthToDateChargeable)))
            };

            nonChargeableRemainingPoints = new SeriesPoint[] {
                new SeriesPoint("A", Math.Max(0,(double)(summary.DailyNonChargeableTarget - summary.DayToDateNonChargeable))),
                new SeriesPoint("B", Math.Max(0,(double)(summary.WeeklyNonChargeableTarget - summary.WeekToDateNonChargeable))),
                new SeriesPoint("C", Math.Max(0,(double)(summary.MonthlyNonChargeableTarget - summary.MonthToDateNonChargeable)))
            };

            chargeablePoints = new SeriesPoint[] {
                new SeriesPoint("A", (double)summary.DayToDateChargeable),
                new SeriesPoint("B", (double)summary.WeekToDateChargeable),
                new SeriesPoint("C", (double)summary.MonthToDateChargeable),
            };

            nonChargeablePoints = new SeriesPoint[] {
                new SeriesPoint("A", (double)summary.DayToDateNonChargeable),
                new SeriesPoint("B", (double)summary.WeekToDateNonChargeable),
                new SeriesPoint("C", (double)summary.MonthToDateNonChargeable),
            };

            totalPoints = new SeriesPoint[] {
                new SeriesPoint("A", (double)summary.DayToDateNonChargeable + (double)summary.DayToDateChargeable),
                new SeriesPoint("B", (double)summary.WeekToDateNonChargeable + (double)summary.WeekToDateChargeable),
                new SeriesPoint("C", (double)summary.MonthToDateNonChargeable + (double)summary.MonthToDateChargeable),
            };

            // Indexes assume the series order Chargeable, Non-Chargeable, Total, Chargeable
            // Target, Non-Chargeable Target; reordering the chart's series would put values in the
            // wrong bars.
            Series chargeableSeries            = chart.Series[0];
            Series nonChargeableSeries         = chart.Series[1];
            Series totalSeries                 = chart.Series[2];
            Series chargeableToBudgetSeries    = chart.Series[3];
            Series nonChargeableToBudgetSeries = chart.Series[4];

            chargeableSeries.Points.Clear();
            chargeableSeries.Points.AddRange(chargeablePoints);
            nonChargeableSeries.Points.Clear();
            nonChargeableSeries.Points.AddRange(nonChargeablePoints);
            totalSeries.Points.Clear();
            totalSeries.Points.AddRange(totalPoints);
            chargeableToBudgetSeries.Points.Clear();
            chargeableToBudgetSeries.Points.AddRange(chargeableRemainingPoints);
            nonChargeableToBudgetSeries.Points.Clear();
            nonChargeableToBudgetSeries.Points.AddRange(nonChargeableRemainingPoints);
            chart.RefreshData();
        }

        /// <summary>
        /// Uses the same arithmetic as PopulateTargetBasedChart, but the budget chart uses plain
        /// stacked bars, so values are drawn as absolute amounts rather than fractions of a target.
        /// </summary>
        private static void PopulateBudgetBasedChart(FeeTargetSummary summary, ChartControl chart)
        {
            SeriesPoint[] chargeableRemainingPoints;
            SeriesPoint[] nonChargeableRemainingPoints;
            SeriesPoint[] chargeablePoints;
            SeriesPoint[] nonChargeablePoints;
            SeriesPoint[] totalPoints;

            chargeableRemainingPoints = new SeriesPoint[] {
                new SeriesPoint("A", Math.Max(0, (double)(summary.DailyChargeableTarget - summary.DayToDateChargeable))),
                new SeriesPoint("B", Math.Max(0, (double)(summary.WeeklyChargeableTarget - summary.WeekToDateChargeable))),
                new SeriesPoint("C", Math.Max(0, (double)(summary.MonthlyChargeableTarget - summary.MonthToDateChargeable)))
            };

            nonChargeableRemainingPoints = new SeriesPoint[] {
                new SeriesPoint("A", Math.Max(0,(double)(summary.DailyNonChargeableTarget - summary.DayToDateNonChargeable))),
                new SeriesPoint("B", Math.Max(0,(double)(summary.WeeklyNonChargeableTarget - summary.WeekToDateNonChargeable))),
                new SeriesPoint("C", Math.Max(0,(double)(summary.MonthlyNonChargeableTarget - summary.MonthToDateNonChargeable)))
            };

            chargeablePoints = new SeriesPoint[] {
                new SeriesPoint("A", (double)summary.DayToDateChargeable),
                new SeriesPoint("B", (double)summary.WeekToDateChargeable),
                new SeriesPoint("C", (double)summary.MonthToDateChargeable),
            };

            nonChargeablePoints = new SeriesPoint[] {
                new SeriesPoint("A", (double)summary.DayToDateNonChargeable),
                new SeriesPoint("B", (double)summary.WeekToDateNonChargeable),
                new SeriesPoint("C", (double)summary.MonthToDateNonChargeable),
            };

            totalPoints = new SeriesPoint[] {
                new SeriesPoint("A", (double)summary.DayToDateNonChargeable + (double)summary.DayToDateChargeable),
                new SeriesPoint("B", (double)summary.WeekToDateNonChargeable + (double)summary.WeekToDateChargeable),
                new SeriesPoint("C", (double)summary.MonthToDateNonChargeable + (double)summary.MonthToDateChargeable),
            };

            // Expects the series order Chargeable, Non-Chargeable, Total, Chargeable To Budget,
            // Non-Chargeable To Budget.
            Series chargeableSeries            = chart.Series[0];
            Series nonChargeableSeries         = chart.Series[1];
            Series totalSeries                 = chart.Series[2];
            Series chargeableToBudgetSeries    = chart.Series[3];
            Series nonChargeableToBudgetSeries = chart.Series[4];
            
            chargeableSeries.Points.Clear();
            chargeableSeries.Points.AddRange(chargeablePoints);
            nonChargeableSeries.Points.Clear();
            nonChargeableSeries.Points.AddRange(nonChargeablePoints);
            totalSeries.Points.Clear();
            totalSeries.Points.AddRange(totalPoints);
            chargeableToBudgetSeries.Points.Clear();
            chargeableToBudgetSeries.Points.AddRange(chargeableRemainingPoints);
            nonChargeableToBudgetSeries.Points.Clear();
            nonChargeableToBudgetSeries.Points.AddRange(nonChargeableRemainingPoints);
            chart.RefreshData();
        }

        #region IDockContainer Members

        /// <summary>
        /// Null until OnLoad has created the list view.
        /// </summary>
        public IWorkItemEntryListView ListView
        {
            get { return entryListView; }
        }

        #endregion

        #region IBarEventHandler Members

        /// <summary>
        /// Days outside the shown month and future days keep default drawing, as do days with no
        /// calendar info.
        /// </summary>
        private void monthCalendar_CustomDrawDayNumberCell(object sender, CustomDrawDayNumberCellEventArgs e)
        {
            if (e.Inactive || e.Date.Date > DateTime.Today)
                return;

            if (calendarInfo == null || !calendarInfo.HasDayInfo(e.Date))
            {
                e.Handled = false;
                return;
            }

            WorkItemEntryViewPresenter.CalendarDayInfo dayInfo = calendarInfo.GetDayInfo(e.Date);
            // Bold marks days that have entries; weekends get only this font change and no target
            // colouring.
            e.Style.Font = new Font(e.Style.Font, dayInfo.HasEntries ? FontStyle.Bold : FontStyle.Regular);

            if (e.Date.DayOfWeek == DayOfWeek.Saturday || e.Date.DayOfWeek == DayOfWeek.Sunday)
                return;

            // Weekday colour shows whether the billing target was met: light green or pink on the
            // selected day, dark green or dark red otherwise.
            if (e.Selected)
            {
                e.Style.ForeColor = dayInfo.MetBillingTarget ? Color.LightGreen : Color.Pink;
            }
            else
            {
                e.Style.ForeColor = dayInfo.MetBillingTarget ? Color.DarkGreen : Color.DarkRed;
            }
        }

        /// <summary>
        /// For an entry with a matter, the presenter loads the summary and returns it through
        /// UpdateData; any other selection resets the panel to an empty summary.
        /// </summary>
        private void entryListView_SelectedEntryChanged(object sender, SelectedEntryChangedEventArgs e)
        {
            FormattedWorkItemEntry entry;

            entry = e.Entry;
            if (entry != null && entry.MatterID != null)
            {
                _presenter.LoadMatterSummary(entry.MatterID.Value);
                return;
            }

            matterTitleLabelControl.Text = "Matter Summary";
            matterBindingSource.DataSource = UIMatterAccountSummary.Empty;
        }

        private void pendingEntryFilterBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem barButton = (BarButtonItem)e.Item;

            // When the date filter is already off, this button cannot be released, so at least one
            // of the two filter buttons stays pressed.
            if (filterMinDate == null) //Control Radio Button grouping
            {
                barButton.Down = true;
            }
            // Reloads only when the pressed state actually changed.
            if (filterPendingOnly != barButton.Down)
            {
                filterPendingOnly = barButton.Down;
                LoadData();
            }
        }

        private void filterByMatterButton_Click(object sender, EventArgs e)
        {
            FormattedWorkItemEntry selectedEntry = entryListView.SelectedEntry;
            if (selectedEntry != null && selectedEntry.Matter != null)
            {
                filterMatterId = selectedEntry.MatterID;
                LoadData();
            }
        }

        private void selectedDayBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem barButton = (BarButtonItem)e.Item;

            // Mirrors the pending button: with the pending filter off, Selected Day stays pressed.
            if (filterPendingOnly == false)//Control Radio Button grouping
            {
                barButton.Down = true;
            }

            // Turning the button on restricts the range to the calendar's current date, and
            // turning it off clears both bounds. For example, with Pending pressed, releasing
            // Selected Day sets both bounds to null and reloads pending entries for all dates.
            if (filterMinDate.HasValue != barButton.Down)
            {
                filterMinDate = filterMaxDate = (barButton.Down) ?
                    monthCalendar.DateTime : null;
                LoadData();
            }
            // The calendar is usable only while the date filter is active.
            monthCalendar.Enabled = selectedDayBarButtonItem.Down;
        }

        /// <summary>
        /// A null value, such as a cleared editor, is ignored; any other value must be a
        /// FormattedEmployee.
        /// </summary>
        private void billerFilterBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            if (billerFilterBarEditItem.EditValue == null)
                return;

            filterEmployeeId = ((FormattedEmployee)billerFilterBarEditItem.EditValue).EmployeeID;
            LoadData();
        }
        
        private void EmployeeSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            FormattedEmployee employee = (FormattedEmployee)e.SelectedItem;

            if (employee == null)
                return;

            filterEmployeeId = employee.EmployeeID;
            LoadData();
        }

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// Restarting the timer on every change collapses a burst of changes, such as dragging
        /// across several days, into a single ChangeDate call 500 ms after the last one.
        /// </summary>
        private void monthCalendar_EditDateModified(object sender, EventArgs e)
        {

            dateChangeDelay.Stop();
            dateChangeDelay.Interval = 500;
            dateChangeDelay.Start();

        }

        private void ChangeDate(object sender, EventArgs e)
        {

            // Skips the update while a previous update is running, while the date filter is off,
            // or when the selection matches the current filter. SelectionEnd is treated as the day
            // after the last selected day: selecting the 3rd to the 5th gives SelectionEnd on the
            // 6th and a maximum date of the 5th.
            if (inMonthCalendar_DateChanged || !selectedDayBarButtonItem.Down || ((filterMinDate == monthCalendar.SelectionStart) &&
                    (filterMaxDate == monthCalendar.SelectionEnd.AddDays(-1))))
                return;

            try
            {
                
                inMonthCalendar_DateChanged = true;
                
                filterMinDate = (DateTime?)monthCalendar.SelectionStart;
                filterMaxDate = (DateTime?)monthCalendar.SelectionEnd.AddDays(-1);

                LoadData();
                    
                // Keeps the Selected Day button pressed after the range has been applied.
                selectedDayBarButtonItem.Down = true;

            }
            finally
            {
                inMonthCalendar_DateChanged = false;
            }
            
        }

        /// <summary>
        /// All three charts share this handler.
        /// </summary>
        private void feeTargetChart_DoubleClick(object sender, EventArgs e)
        {
            // Regenerate calendar contents for the displayed month
            _presenter.PopulateCalendarInfo(monthCalendar.DateTime, filterEmployeeId, budgetTargetChart.Visible, true);
        }

        /// <summary>
        /// Does nothing before OnLoad completes. Otherwise it gives the list view the scheduler and
        /// the current filters, then refreshes calendar info, whose result comes back through
        /// OnUpdateData.
        /// </summary>
        private void LoadData()
        {
            if (!isViewReady) return;
            //Load Into Grid
            
            _recordedTimeScheduler._IsRecordedTime = true;   
            entryListView.RecordedTimeSchedulerForm = _recordedTimeScheduler;
            entryListView.MinDate = filterMinDate;
            entryListView.MaxDate = filterMaxDate;
            // WorkItemStatus is Pending when the pending filter is on and null otherwise.
            entryListView.LoadData(new WorkItemEntryLoadArgs
            {
                MatterID = filterMatterId,
                MinDate = filterMinDate,
                MaxDate = filterMaxDate,
                EmployeeID = filterEmployeeId,
                WorkItemStatus = filterPendingOnly ?
                    WorkItemStatusType.Pending : null,
            });

            //Update Calendar Info
            PopulateCalendarInfo();
        }

        private void PopulateCalendarInfo()
        {
            //Update Calendar Info
            _presenter.PopulateCalendarInfo(monthCalendar.DateTime, filterEmployeeId, budgetTargetChart.Visible);
        }
        
        private void disbursementLabel_TextChanged(object sender, EventArgs e)
        {
        }

        private void totalFeesLabel_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A right-click on any of the three charts opens the chart-mode popup at the cursor.
        /// </summary>
        private void feeTargetChart_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            chartPopupMenu.ShowPopup(Cursor.Position);
        }

        /// <summary>
        /// Shows the current non-budget chart and records the choice in the config, which
        /// OnApplySettings must already have loaded.
        /// </summary>
        private void chartDailyTargetUnitsBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ShowChart(this.nonBudgetTargetChart);
            this.chartDailyTargetUnitsBarButton.Down = true;
            this._explorerDockPanelConfig.ShowBudgetTargets = false;
        }
        
        /// <summary>
        /// Has the same effect as chartDailyTargetUnitsBarButton_ItemClick.
        /// </summary>
        private void chartDailytargetAmountBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ShowChart(this.nonBudgetTargetChart);
            this.chartDailyTargetUnitsBarButton.Down = true;
            this._explorerDockPanelConfig.ShowBudgetTargets = false;
        }

        /// <summary>
        /// Shows the budget chart and records the choice so OnApplySettings restores it next time.
        /// </summary>
        private void chartBudgetAmountBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ShowChart(this.budgetTargetChart);
            this.chartBudgetAmountBarButton.Down = true;
            this._explorerDockPanelConfig.ShowBudgetTargets = true;
        }

        /// <summary>
        /// Stores the new visibility as a short and saves the config right away.
        /// </summary>
        private void explorerDockPanel_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            this._explorerDockPanelConfig.WorkItemExplorerDockVisibility = (short)e.Visibility;
            this.OnSaveSettings();
        }

        /// <summary>
        /// The new visibility must be set before calling the presenter, because OnUpdateData reads
        /// budgetTargetChart.Visible to decide which chart stays shown.
        /// </summary>
        private void ShowChart(ChartControl chart)
        {
            this.nonFeeTargetChart.Visible = feeTargetChart.Visible = budgetTargetChart.Visible = false;
            chart.Visible = true;

            this._presenter.PopulateCalendarInfo(this.monthCalendar.DateTime, this.filterEmployeeId, this.budgetTargetChart.Visible, true);
        }
        #endregion

        /// <summary>
        /// Disposes the components container before the base class disposes the rest.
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
        /// Builds every control. The budget chart has five stacked series, the target chart has
        /// five full-stacked series on a fixed 0–1 axis, and the hours chart has three full-stacked
        /// series plus a hidden 0–3 secondary X axis used for total labels. The sample points are
        /// replaced at runtime, and series order must match the indexes used in OnUpdateData and
        /// the populate methods. The two chart-mode buttons share GroupIndex 10, so pressing one
        /// releases the other. The ribbon itself is hidden; OnLoad merges its page into the shell
        /// instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel1 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel2 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel3 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesLabel stackedBarSeriesLabel1 = new DevExpress.XtraCharts.StackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("Today", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint("Week", new object[] {
            ((object)(15D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint("Month", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView1 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesLabel stackedBarSeriesLabel2 = new DevExpress.XtraCharts.StackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint("Today", new object[] {
            ((object)(2D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint("Week", new object[] {
            ((object)(4D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint("Month", new object[] {
            ((object)(6D))});
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView2 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesLabel stackedBarSeriesLabel3 = new DevExpress.XtraCharts.StackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint7 = new DevExpress.XtraCharts.SeriesPoint("Today", new object[] {
            ((object)(12D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint8 = new DevExpress.XtraCharts.SeriesPoint("Week", new object[] {
            ((object)(19D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint9 = new DevExpress.XtraCharts.SeriesPoint("Month", new object[] {
            ((object)(26D))});
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView3 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesLabel stackedBarSeriesLabel4 = new DevExpress.XtraCharts.StackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint10 = new DevExpress.XtraCharts.SeriesPoint("Today", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint11 = new DevExpress.XtraCharts.SeriesPoint("Week", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint12 = new DevExpress.XtraCharts.SeriesPoint("Month", new object[] {
            ((object)(80D))});
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView4 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesLabel stackedBarSeriesLabel5 = new DevExpress.XtraCharts.StackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint13 = new DevExpress.XtraCharts.SeriesPoint("Today", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint14 = new DevExpress.XtraCharts.SeriesPoint("Week", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint15 = new DevExpress.XtraCharts.SeriesPoint("Month", new object[] {
            ((object)(80D))});
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView5 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView6 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel4 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel5 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel6 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel7 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel8 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel9 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel1 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint16 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint17 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(15D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint18 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView1 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel2 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint19 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(2D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint20 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(4D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint21 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(6D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView2 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel3 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint22 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(12D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint23 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(19D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint24 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(26D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView3 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel4 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint25 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint26 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint27 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(80D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView4 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.Series series10 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel5 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint28 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint29 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint30 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(80D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView5 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView6 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.XYDiagram xyDiagram3 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel10 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel11 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel12 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel13 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel14 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel15 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.SecondaryAxisX secondaryAxisX1 = new DevExpress.XtraCharts.SecondaryAxisX();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel16 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel17 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel18 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.Series series11 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel6 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint31 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(10D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint32 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(15D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint33 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(20D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView7 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.Series series12 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel7 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint34 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(2D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint35 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(4D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint36 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(6D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView8 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.Series series13 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.FullStackedBarSeriesLabel fullStackedBarSeriesLabel8 = new DevExpress.XtraCharts.FullStackedBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint37 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] {
            ((object)(12D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint38 = new DevExpress.XtraCharts.SeriesPoint("B", new object[] {
            ((object)(19D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint39 = new DevExpress.XtraCharts.SeriesPoint("C", new object[] {
            ((object)(26D))});
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView9 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView sideBySideFullStackedBarSeriesView10 = new DevExpress.XtraCharts.SideBySideFullStackedBarSeriesView();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkItemEntryView));
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            this.chartBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterSummaryLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.totalFeesLabel = new DevExpress.XtraEditors.LabelControl();
            this.matterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.disbursementLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.trustBalanceValueControl = new DevExpress.XtraEditors.LabelControl();
            this.matterTitleLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.officeBalanceLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.trustBalanceLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.officeBalanceValueControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.feeTargetPanel = new System.Windows.Forms.Panel();
            this.budgetTargetChart = new DevExpress.XtraCharts.ChartControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.feeTargetChart = new DevExpress.XtraCharts.ChartControl();
            this.nonFeeTargetChart = new DevExpress.XtraCharts.ChartControl();
            this.calendarPanel = new System.Windows.Forms.Panel();
            this.workItemEntryListViewPanel = new System.Windows.Forms.Panel();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.selectedDayBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.pendingEntryFilterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.billerFilterBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.employeeSearchLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            this.repositoryItemSearchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.chartDailyTargetUnitsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.chartBudgetAmountBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.workItemRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.workItemFeatureRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.filterRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.billerLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.repositoryItemMonth1 = new DevExpress.XtraScheduler.UI.RepositoryItemMonth();
            this.repositoryItemMonth2 = new DevExpress.XtraScheduler.UI.RepositoryItemMonth();
            this.repositoryItemRichTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.explorerDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.monthCalendar = new DevExpress.XtraEditors.Controls.CalendarControl();
            this.chartPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartBindingSource)).BeginInit();
            this.matterSummaryLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
            this.feeTargetPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.budgetTargetChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeTargetChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nonFeeTargetChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView10)).BeginInit();
            this.workItemEntryListViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeSearchLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billerLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMonth1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMonth2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.explorerDockPanel.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monthCalendar.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // chartBindingSource
            // 
            this.chartBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.FeeTargetSummary);
            // 
            // matterSummaryLayoutPanel
            // 
            this.matterSummaryLayoutPanel.ColumnCount = 2;
            this.matterSummaryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.matterSummaryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.matterSummaryLayoutPanel.Controls.Add(this.totalFeesLabel, 1, 1);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl13, 1, 2);
            this.matterSummaryLayoutPanel.Controls.Add(this.disbursementLabel, 1, 4);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl10, 1, 5);
            this.matterSummaryLayoutPanel.Controls.Add(this.trustBalanceValueControl, 1, 7);
            this.matterSummaryLayoutPanel.Controls.Add(this.matterTitleLabelControl, 0, 0);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl1, 0, 1);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl2, 0, 2);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl3, 0, 3);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl4, 0, 4);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl5, 0, 5);
            this.matterSummaryLayoutPanel.Controls.Add(this.officeBalanceLabelControl, 0, 6);
            this.matterSummaryLayoutPanel.Controls.Add(this.trustBalanceLabelControl, 0, 7);
            this.matterSummaryLayoutPanel.Controls.Add(this.officeBalanceValueControl, 1, 6);
            this.matterSummaryLayoutPanel.Controls.Add(this.labelControl12, 1, 3);
            this.matterSummaryLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.matterSummaryLayoutPanel.Location = new System.Drawing.Point(3, 238);
            this.matterSummaryLayoutPanel.Name = "matterSummaryLayoutPanel";
            this.matterSummaryLayoutPanel.RowCount = 12;
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.matterSummaryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.matterSummaryLayoutPanel.Size = new System.Drawing.Size(237, 170);
            this.matterSummaryLayoutPanel.TabIndex = 19;
            // 
            // totalFeesLabel
            // 
            this.totalFeesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.totalFeesLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.totalFeesLabel.Appearance.Options.UseImageAlign = true;
            this.totalFeesLabel.Appearance.Options.UseTextOptions = true;
            this.totalFeesLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.totalFeesLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.totalFeesLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "UnbilledFees", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
            this.totalFeesLabel.Location = new System.Drawing.Point(111, 28);
            this.totalFeesLabel.Name = "totalFeesLabel";
            this.totalFeesLabel.Size = new System.Drawing.Size(123, 13);
            this.totalFeesLabel.TabIndex = 30;
            this.totalFeesLabel.Text = "-";
            this.totalFeesLabel.TextChanged += new System.EventHandler(this.totalFeesLabel_TextChanged);
            // 
            // matterBindingSource
            // 
            this.matterBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
            // 
            // labelControl13
            // 
            this.labelControl13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labelControl13.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelControl13.Appearance.Options.UseImageAlign = true;
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl13.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "BilledFees", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "-", "C2"));
            this.labelControl13.Location = new System.Drawing.Point(111, 48);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(123, 13);
            this.labelControl13.TabIndex = 29;
            this.labelControl13.Text = "-";
            // 
            // disbursementLabel
            // 
            this.disbursementLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.disbursementLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.disbursementLabel.Appearance.Options.UseImageAlign = true;
            this.disbursementLabel.Appearance.Options.UseTextOptions = true;
            this.disbursementLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.disbursementLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.disbursementLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "TotalExpenses", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "-", "C2"));
            this.disbursementLabel.Location = new System.Drawing.Point(111, 88);
            this.disbursementLabel.Name = "disbursementLabel";
            this.disbursementLabel.Size = new System.Drawing.Size(123, 13);
            this.disbursementLabel.TabIndex = 27;
            this.disbursementLabel.Text = "-";
            this.disbursementLabel.TextChanged += new System.EventHandler(this.disbursementLabel_TextChanged);
            // 
            // labelControl10
            // 
            this.labelControl10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labelControl10.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelControl10.Appearance.Options.UseImageAlign = true;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl10.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "EstimatedDisbursement", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "-", "C2"));
            this.labelControl10.Location = new System.Drawing.Point(111, 108);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(123, 13);
            this.labelControl10.TabIndex = 26;
            this.labelControl10.Text = "-";
            // 
            // trustBalanceValueControl
            // 
            this.trustBalanceValueControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.trustBalanceValueControl.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.trustBalanceValueControl.Appearance.Options.UseImageAlign = true;
            this.trustBalanceValueControl.Appearance.Options.UseTextOptions = true;
            this.trustBalanceValueControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.trustBalanceValueControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.trustBalanceValueControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "TrustBalance", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "-", "{0:$#,##0.00 DR;$#,##0.00;$0.00}"));
            this.trustBalanceValueControl.Location = new System.Drawing.Point(111, 148);
            this.trustBalanceValueControl.Name = "trustBalanceValueControl";
            this.trustBalanceValueControl.Size = new System.Drawing.Size(123, 13);
            this.trustBalanceValueControl.TabIndex = 25;
            this.trustBalanceValueControl.Text = "-";
            // 
            // matterTitleLabelControl
            // 
            this.matterTitleLabelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.matterTitleLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.matterTitleLabelControl.Appearance.Options.UseFont = true;
            this.matterTitleLabelControl.AutoEllipsis = true;
            this.matterTitleLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.matterSummaryLayoutPanel.SetColumnSpan(this.matterTitleLabelControl, 2);
            this.matterTitleLabelControl.Location = new System.Drawing.Point(3, 3);
            this.matterTitleLabelControl.Name = "matterTitleLabelControl";
            this.matterTitleLabelControl.Size = new System.Drawing.Size(231, 13);
            this.matterTitleLabelControl.TabIndex = 22;
            this.matterTitleLabelControl.Text = "Matter Summary";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 28);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            toolTipTitleItem1.Text = "Unbilled Fees";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "The total tax exclusive value of billable fees.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.labelControl1.SuperTip = superToolTip1;
            this.labelControl1.TabIndex = 23;
            this.labelControl1.Text = "Unbilled Fees:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(3, 48);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelControl2.Size = new System.Drawing.Size(57, 13);
            toolTipTitleItem2.Text = "Billed Fees";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "The tax exclusive amount of all fees billed in the matter.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.labelControl2.SuperTip = superToolTip2;
            this.labelControl2.TabIndex = 23;
            this.labelControl2.Text = "Billed Fees:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(3, 68);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelControl3.Size = new System.Drawing.Size(80, 13);
            toolTipTitleItem3.Text = "Estimated Fees";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "The tax exclusive estimate of fees.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.labelControl3.SuperTip = superToolTip3;
            this.labelControl3.TabIndex = 23;
            this.labelControl3.Text = "Estimated Fees:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(3, 88);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelControl4.Size = new System.Drawing.Size(102, 13);
            toolTipTitleItem4.Text = "Recorded Expenses";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "The total tax exclusive amount of expenses, regardless of whether they are billed" +
    " or not. Expenses include cost recoveries, incurred and anticipated disbursement" +
    "s.\r\n";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.labelControl4.SuperTip = superToolTip4;
            this.labelControl4.TabIndex = 23;
            this.labelControl4.Text = "Recorded Expenses:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(3, 108);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelControl5.Size = new System.Drawing.Size(71, 13);
            toolTipTitleItem5.Text = "Estimated Expenses";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "The tax exclusive estimate of expenses. Expenses include cost recoveries, incurre" +
    "d and anticipated disbursements.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.labelControl5.SuperTip = superToolTip5;
            this.labelControl5.TabIndex = 23;
            this.labelControl5.Text = "Est. Expenses";
            // 
            // officeBalanceLabelControl
            // 
            this.officeBalanceLabelControl.Location = new System.Drawing.Point(3, 128);
            this.officeBalanceLabelControl.Name = "officeBalanceLabelControl";
            this.officeBalanceLabelControl.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.officeBalanceLabelControl.Size = new System.Drawing.Size(76, 13);
            toolTipTitleItem6.Text = "Office Balance";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "The total amount owed by the client, considering unapplied credits.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.officeBalanceLabelControl.SuperTip = superToolTip6;
            this.officeBalanceLabelControl.TabIndex = 23;
            this.officeBalanceLabelControl.Text = "Office Balance:";
            // 
            // trustBalanceLabelControl
            // 
            this.trustBalanceLabelControl.Location = new System.Drawing.Point(3, 148);
            this.trustBalanceLabelControl.Name = "trustBalanceLabelControl";
            this.trustBalanceLabelControl.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.trustBalanceLabelControl.Size = new System.Drawing.Size(72, 13);
            toolTipTitleItem7.Text = "Trust Balance";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "The amount of money held in trust on behalf of the client against this matter.";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.trustBalanceLabelControl.SuperTip = superToolTip7;
            this.trustBalanceLabelControl.TabIndex = 23;
            this.trustBalanceLabelControl.Text = "Trust Balance:";
            // 
            // officeBalanceValueControl
            // 
            this.officeBalanceValueControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.officeBalanceValueControl.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.officeBalanceValueControl.Appearance.Options.UseImageAlign = true;
            this.officeBalanceValueControl.Appearance.Options.UseTextOptions = true;
            this.officeBalanceValueControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.officeBalanceValueControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.officeBalanceValueControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "OfficeBalance", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "-", "$#,##0.00;$#,##0.00 CR;$0.00"));
            this.officeBalanceValueControl.Location = new System.Drawing.Point(111, 128);
            this.officeBalanceValueControl.Name = "officeBalanceValueControl";
            this.officeBalanceValueControl.Size = new System.Drawing.Size(123, 13);
            this.officeBalanceValueControl.TabIndex = 24;
            this.officeBalanceValueControl.Text = "-";
            // 
            // labelControl12
            // 
            this.labelControl12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labelControl12.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelControl12.Appearance.Options.UseImageAlign = true;
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl12.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "EstimatedFee", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "-", "C2"));
            this.labelControl12.Location = new System.Drawing.Point(111, 68);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(123, 14);
            this.labelControl12.TabIndex = 28;
            this.labelControl12.Text = "-";
            // 
            // feeTargetPanel
            // 
            this.feeTargetPanel.Controls.Add(this.budgetTargetChart);
            this.feeTargetPanel.Controls.Add(this.labelControl6);
            this.feeTargetPanel.Controls.Add(this.feeTargetChart);
            this.feeTargetPanel.Controls.Add(this.nonFeeTargetChart);
            this.feeTargetPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.feeTargetPanel.Location = new System.Drawing.Point(3, 408);
            this.feeTargetPanel.Name = "feeTargetPanel";
            this.feeTargetPanel.Size = new System.Drawing.Size(237, 225);
            this.feeTargetPanel.TabIndex = 21;
            // 
            // budgetTargetChart
            // 
            this.budgetTargetChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.budgetTargetChart.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
            this.budgetTargetChart.CrosshairOptions.CrosshairLabelMode = DevExpress.XtraCharts.CrosshairLabelMode.ShowCommonForAllSeries;
            this.budgetTargetChart.CrosshairOptions.ShowArgumentLine = false;
            customAxisLabel1.AxisValueSerializable = "A";
            customAxisLabel1.Name = "Today";
            customAxisLabel2.AxisValueSerializable = "B";
            customAxisLabel2.Name = "Week";
            customAxisLabel3.AxisValueSerializable = "C";
            customAxisLabel3.Name = "Month";
            xyDiagram1.AxisX.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel1,
            customAxisLabel2,
            customAxisLabel3});
            xyDiagram1.AxisX.Label.Font = new System.Drawing.Font("Tahoma", 7F);
            xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisX.Tickmarks.Visible = false;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Label.Angle = -45;
            xyDiagram1.AxisY.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.Label.Font = new System.Drawing.Font("Tahoma", 6F);
            xyDiagram1.AxisY.Label.TextPattern = "{V:C0}";
            xyDiagram1.AxisY.Tickmarks.Length = 3;
            xyDiagram1.AxisY.Tickmarks.MinorLength = 1;
            xyDiagram1.AxisY.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisY.Title.Font = new System.Drawing.Font("Tahoma", 7F);
            xyDiagram1.AxisY.Title.Text = "Units";
            xyDiagram1.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = false;
            xyDiagram1.AxisY.WholeRange.EndSideMargin = 0D;
            xyDiagram1.AxisY.WholeRange.StartSideMargin = 0D;
            xyDiagram1.LabelsResolveOverlappingMinIndent = 0;
            this.budgetTargetChart.Diagram = xyDiagram1;
            this.budgetTargetChart.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Center;
            this.budgetTargetChart.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.TopOutside;
            this.budgetTargetChart.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.budgetTargetChart.Legend.Font = new System.Drawing.Font("Tahoma", 7F);
            this.budgetTargetChart.Legend.MarkerSize = new System.Drawing.Size(10, 10);
            this.budgetTargetChart.Legend.Name = "Default Legend";
            this.budgetTargetChart.Location = new System.Drawing.Point(0, 18);
            this.budgetTargetChart.Name = "budgetTargetChart";
            this.budgetTargetChart.PaletteName = "Grayscale";
            series1.CrosshairLabelPattern = "{S}: {V:c0}";
            stackedBarSeriesLabel1.BackColor = System.Drawing.Color.White;
            stackedBarSeriesLabel1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stackedBarSeriesLabel1.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            stackedBarSeriesLabel1.TextPattern = "{V:F1}h";
            series1.Label = stackedBarSeriesLabel1;
            series1.LegendTextPattern = "{V:C0}";
            series1.Name = "Chargeable";
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2,
            seriesPoint3});
            series1.ToolTipSeriesPattern = "";
            series1.ValueDataMembersSerializable = "DailyTarget";
            sideBySideStackedBarSeriesView1.Color = System.Drawing.Color.RoyalBlue;
            sideBySideStackedBarSeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideStackedBarSeriesView1.StackedGroupSerializable = "A";
            series1.View = sideBySideStackedBarSeriesView1;
            series2.CrosshairLabelPattern = "{S}: {V:c0}";
            stackedBarSeriesLabel2.Font = new System.Drawing.Font("Tahoma", 7F);
            stackedBarSeriesLabel2.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            stackedBarSeriesLabel2.TextPattern = "{V:F1}h";
            series2.Label = stackedBarSeriesLabel2;
            series2.Name = "Non-Chargeable";
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint4,
            seriesPoint5,
            seriesPoint6});
            series2.ToolTipSeriesPattern = "";
            sideBySideStackedBarSeriesView2.StackedGroupSerializable = "B";
            series2.View = sideBySideStackedBarSeriesView2;
            series2.Visible = false;
            series3.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            series3.CrosshairLabelPattern = " ";
            stackedBarSeriesLabel3.BackColor = System.Drawing.Color.Transparent;
            stackedBarSeriesLabel3.Border.Color = System.Drawing.Color.Transparent;
            stackedBarSeriesLabel3.Font = new System.Drawing.Font("Tahoma", 7F);
            stackedBarSeriesLabel3.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            stackedBarSeriesLabel3.TextColor = System.Drawing.Color.DimGray;
            stackedBarSeriesLabel3.TextPattern = "{V:F1}h";
            series3.Label = stackedBarSeriesLabel3;
            series3.Name = "Total";
            series3.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint7,
            seriesPoint8,
            seriesPoint9});
            series3.ShowInLegend = false;
            series3.ToolTipSeriesPattern = "";
            sideBySideStackedBarSeriesView3.BarWidth = 0.1D;
            sideBySideStackedBarSeriesView3.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideStackedBarSeriesView3.Color = System.Drawing.Color.Transparent;
            sideBySideStackedBarSeriesView3.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideStackedBarSeriesView3.StackedGroupSerializable = "C";
            series3.View = sideBySideStackedBarSeriesView3;
            series3.Visible = false;
            series4.CrosshairLabelPattern = "{S}: {V:c0}";
            stackedBarSeriesLabel4.Border.Color = System.Drawing.Color.RoyalBlue;
            stackedBarSeriesLabel4.Font = new System.Drawing.Font("Tahoma", 7F);
            stackedBarSeriesLabel4.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            stackedBarSeriesLabel4.TextColor = System.Drawing.Color.RoyalBlue;
            stackedBarSeriesLabel4.TextPattern = "{V:F1}h";
            series4.Label = stackedBarSeriesLabel4;
            series4.Name = "Chargeable To Budget";
            series4.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint10,
            seriesPoint11,
            seriesPoint12});
            series4.ShowInLegend = false;
            series4.ToolTipSeriesPattern = "";
            sideBySideStackedBarSeriesView4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(34)))), ((int)(((byte)(139)))), ((int)(((byte)(34)))));
            sideBySideStackedBarSeriesView4.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideStackedBarSeriesView4.StackedGroupSerializable = "A";
            sideBySideStackedBarSeriesView4.Transparency = ((byte)(255));
            series4.View = sideBySideStackedBarSeriesView4;
            series5.CrosshairLabelPattern = "{S}: {V:c0}";
            stackedBarSeriesLabel5.BackColor = System.Drawing.Color.White;
            stackedBarSeriesLabel5.Border.Color = System.Drawing.Color.OliveDrab;
            stackedBarSeriesLabel5.Font = new System.Drawing.Font("Tahoma", 7F);
            stackedBarSeriesLabel5.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            stackedBarSeriesLabel5.TextColor = System.Drawing.Color.ForestGreen;
            stackedBarSeriesLabel5.TextPattern = "{V:F1}h";
            series5.Label = stackedBarSeriesLabel5;
            series5.Name = "Non-Chargeable To Budget";
            series5.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint13,
            seriesPoint14,
            seriesPoint15});
            series5.ShowInLegend = false;
            series5.ToolTipSeriesPattern = "";
            sideBySideStackedBarSeriesView5.Color = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            sideBySideStackedBarSeriesView5.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideStackedBarSeriesView5.StackedGroupSerializable = "B";
            sideBySideStackedBarSeriesView5.Transparency = ((byte)(100));
            series5.View = sideBySideStackedBarSeriesView5;
            series5.Visible = false;
            this.budgetTargetChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5};
            sideBySideStackedBarSeriesView6.BarWidth = 0.2D;
            this.budgetTargetChart.SeriesTemplate.View = sideBySideStackedBarSeriesView6;
            this.budgetTargetChart.SideBySideBarDistanceFixed = 0;
            this.budgetTargetChart.Size = new System.Drawing.Size(234, 205);
            this.budgetTargetChart.SmallChartText.Font = new System.Drawing.Font("Tahoma", 6F);
            this.budgetTargetChart.TabIndex = 24;
            this.budgetTargetChart.Visible = false;
            this.budgetTargetChart.DoubleClick += new System.EventHandler(this.feeTargetChart_DoubleClick);
            this.budgetTargetChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.feeTargetChart_MouseUp);
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl6.Location = new System.Drawing.Point(0, 0);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(237, 13);
            this.labelControl6.TabIndex = 23;
            this.labelControl6.Text = "Fee Target";
            // 
            // feeTargetChart
            // 
            this.feeTargetChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            customAxisLabel4.AxisValueSerializable = "A";
            customAxisLabel4.Name = "Today";
            customAxisLabel5.AxisValueSerializable = "B";
            customAxisLabel5.Name = "Week";
            customAxisLabel6.AxisValueSerializable = "C";
            customAxisLabel6.Name = "Month";
            xyDiagram2.AxisX.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel4,
            customAxisLabel5,
            customAxisLabel6});
            xyDiagram2.AxisX.Label.Font = new System.Drawing.Font("Tahoma", 7F);
            xyDiagram2.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram2.AxisX.Tickmarks.Visible = false;
            xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            customAxisLabel7.AxisValueSerializable = "1";
            customAxisLabel7.Name = "Target";
            customAxisLabel8.AxisValueSerializable = "0.66";
            customAxisLabel8.Name = "2/3";
            customAxisLabel9.AxisValueSerializable = "0.33";
            customAxisLabel9.Name = "1/3";
            xyDiagram2.AxisY.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel7,
            customAxisLabel8,
            customAxisLabel9});
            xyDiagram2.AxisY.Label.Angle = -45;
            xyDiagram2.AxisY.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisY.Label.Font = new System.Drawing.Font("Tahoma", 6F);
            xyDiagram2.AxisY.Label.TextPattern = "{V:P0}";
            xyDiagram2.AxisY.Tickmarks.Length = 3;
            xyDiagram2.AxisY.Tickmarks.MinorLength = 1;
            xyDiagram2.AxisY.Tickmarks.MinorVisible = false;
            xyDiagram2.AxisY.Title.Font = new System.Drawing.Font("Tahoma", 7F);
            xyDiagram2.AxisY.Title.Text = "Units";
            xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisY.VisualRange.Auto = false;
            xyDiagram2.AxisY.VisualRange.AutoSideMargins = false;
            xyDiagram2.AxisY.VisualRange.EndSideMargin = 0D;
            xyDiagram2.AxisY.VisualRange.MaxValueSerializable = "1";
            xyDiagram2.AxisY.VisualRange.MinValueSerializable = "0";
            xyDiagram2.AxisY.VisualRange.StartSideMargin = 0D;
            xyDiagram2.AxisY.WholeRange.Auto = false;
            xyDiagram2.AxisY.WholeRange.AutoSideMargins = false;
            xyDiagram2.AxisY.WholeRange.EndSideMargin = 0D;
            xyDiagram2.AxisY.WholeRange.MaxValueSerializable = "1";
            xyDiagram2.AxisY.WholeRange.MinValueSerializable = "0";
            xyDiagram2.AxisY.WholeRange.StartSideMargin = 0D;
            xyDiagram2.LabelsResolveOverlappingMinIndent = 0;
            this.feeTargetChart.Diagram = xyDiagram2;
            this.feeTargetChart.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Center;
            this.feeTargetChart.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.TopOutside;
            this.feeTargetChart.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.feeTargetChart.Legend.Font = new System.Drawing.Font("Tahoma", 7F);
            this.feeTargetChart.Legend.MarkerSize = new System.Drawing.Size(10, 10);
            this.feeTargetChart.Legend.Name = "Default Legend";
            this.feeTargetChart.Location = new System.Drawing.Point(0, 18);
            this.feeTargetChart.Name = "feeTargetChart";
            fullStackedBarSeriesLabel1.BackColor = System.Drawing.Color.White;
            fullStackedBarSeriesLabel1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fullStackedBarSeriesLabel1.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            fullStackedBarSeriesLabel1.TextPattern = "{V:F1}h";
            series6.Label = fullStackedBarSeriesLabel1;
            series6.LegendTextPattern = "{VP:G4}";
            series6.Name = "Chargeable";
            series6.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint16,
            seriesPoint17,
            seriesPoint18});
            series6.ValueDataMembersSerializable = "DailyTarget";
            sideBySideFullStackedBarSeriesView1.Color = System.Drawing.Color.RoyalBlue;
            sideBySideFullStackedBarSeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideFullStackedBarSeriesView1.StackedGroupSerializable = "A";
            series6.View = sideBySideFullStackedBarSeriesView1;
            fullStackedBarSeriesLabel2.Font = new System.Drawing.Font("Tahoma", 7F);
            fullStackedBarSeriesLabel2.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            fullStackedBarSeriesLabel2.TextPattern = "{V:F1}h";
            series7.Label = fullStackedBarSeriesLabel2;
            series7.Name = "Non-Chargeable";
            series7.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint19,
            seriesPoint20,
            seriesPoint21});
            sideBySideFullStackedBarSeriesView2.Border.Color = System.Drawing.Color.Firebrick;
            sideBySideFullStackedBarSeriesView2.Color = System.Drawing.Color.Firebrick;
            sideBySideFullStackedBarSeriesView2.StackedGroupSerializable = "B";
            series7.View = sideBySideFullStackedBarSeriesView2;
            fullStackedBarSeriesLabel3.BackColor = System.Drawing.Color.Transparent;
            fullStackedBarSeriesLabel3.Border.Color = System.Drawing.Color.Transparent;
            fullStackedBarSeriesLabel3.Font = new System.Drawing.Font("Tahoma", 7F);
            fullStackedBarSeriesLabel3.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            fullStackedBarSeriesLabel3.TextColor = System.Drawing.Color.DimGray;
            fullStackedBarSeriesLabel3.TextPattern = "{V:F1}h";
            series8.Label = fullStackedBarSeriesLabel3;
            series8.Name = "Total";
            series8.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint22,
            seriesPoint23,
            seriesPoint24});
            series8.ShowInLegend = false;
            sideBySideFullStackedBarSeriesView3.BarWidth = 0.1D;
            sideBySideFullStackedBarSeriesView3.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideFullStackedBarSeriesView3.Color = System.Drawing.Color.Transparent;
            sideBySideFullStackedBarSeriesView3.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideFullStackedBarSeriesView3.StackedGroupSerializable = "C";
            series8.View = sideBySideFullStackedBarSeriesView3;
            fullStackedBarSeriesLabel4.Border.Color = System.Drawing.Color.RoyalBlue;
            fullStackedBarSeriesLabel4.Font = new System.Drawing.Font("Tahoma", 7F);
            fullStackedBarSeriesLabel4.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            fullStackedBarSeriesLabel4.TextColor = System.Drawing.Color.RoyalBlue;
            fullStackedBarSeriesLabel4.TextPattern = "{V:F1}h";
            series9.Label = fullStackedBarSeriesLabel4;
            series9.LegendTextPattern = "{VP:N1}";
            series9.Name = "Chargeable Target";
            series9.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint25,
            seriesPoint26,
            seriesPoint27});
            series9.ShowInLegend = false;
            sideBySideFullStackedBarSeriesView4.Border.Color = System.Drawing.Color.RoyalBlue;
            sideBySideFullStackedBarSeriesView4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(34)))), ((int)(((byte)(139)))), ((int)(((byte)(34)))));
            sideBySideFullStackedBarSeriesView4.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideFullStackedBarSeriesView4.StackedGroupSerializable = "A";
            sideBySideFullStackedBarSeriesView4.Transparency = ((byte)(255));
            series9.View = sideBySideFullStackedBarSeriesView4;
            fullStackedBarSeriesLabel5.BackColor = System.Drawing.Color.White;
            fullStackedBarSeriesLabel5.Border.Color = System.Drawing.Color.OliveDrab;
            fullStackedBarSeriesLabel5.Font = new System.Drawing.Font("Tahoma", 7F);
            fullStackedBarSeriesLabel5.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            fullStackedBarSeriesLabel5.TextColor = System.Drawing.Color.ForestGreen;
            fullStackedBarSeriesLabel5.TextPattern = "{V:F1}h";
            series10.Label = fullStackedBarSeriesLabel5;
            series10.Name = "Non-Chargeable Target";
            series10.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint28,
            seriesPoint29,
            seriesPoint30});
            series10.ShowInLegend = false;
            sideBySideFullStackedBarSeriesView5.Border.Color = System.Drawing.Color.Firebrick;
            sideBySideFullStackedBarSeriesView5.Color = System.Drawing.Color.Transparent;
            sideBySideFullStackedBarSeriesView5.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideFullStackedBarSeriesView5.StackedGroupSerializable = "B";
            sideBySideFullStackedBarSeriesView5.Transparency = ((byte)(100));
            series10.View = sideBySideFullStackedBarSeriesView5;
            this.feeTargetChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series6,
        series7,
        series8,
        series9,
        series10};
            this.feeTargetChart.SeriesTemplate.View = sideBySideFullStackedBarSeriesView6;
            this.feeTargetChart.SideBySideBarDistanceFixed = 0;
            this.feeTargetChart.Size = new System.Drawing.Size(234, 205);
            this.feeTargetChart.SmallChartText.Font = new System.Drawing.Font("Tahoma", 6F);
            this.feeTargetChart.TabIndex = 15;
            this.feeTargetChart.Visible = false;
            this.feeTargetChart.DoubleClick += new System.EventHandler(this.feeTargetChart_DoubleClick);
            this.feeTargetChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.feeTargetChart_MouseUp);
            // 
            // nonFeeTargetChart
            // 
            this.nonFeeTargetChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            customAxisLabel10.AxisValueSerializable = "A";
            customAxisLabel10.Name = "Today";
            customAxisLabel11.AxisValueSerializable = "B";
            customAxisLabel11.Name = "Week";
            customAxisLabel12.AxisValueSerializable = "C";
            customAxisLabel12.Name = "Month";
            xyDiagram3.AxisX.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel10,
            customAxisLabel11,
            customAxisLabel12});
            xyDiagram3.AxisX.Label.Font = new System.Drawing.Font("Tahoma", 7F);
            xyDiagram3.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram3.AxisX.Tickmarks.Visible = false;
            xyDiagram3.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram3.AxisY.AutoScaleBreaks.MaxCount = 3;
            customAxisLabel13.AxisValueSerializable = "0.25";
            customAxisLabel13.Name = "1/4";
            customAxisLabel14.AxisValueSerializable = "0.5";
            customAxisLabel14.Name = "1/2";
            customAxisLabel15.AxisValueSerializable = "0.75";
            customAxisLabel15.Name = "3/4";
            xyDiagram3.AxisY.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel13,
            customAxisLabel14,
            customAxisLabel15});
            xyDiagram3.AxisY.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram3.AxisY.DateTimeScaleOptions.GridSpacing = 0.1D;
            xyDiagram3.AxisY.Label.Angle = -45;
            xyDiagram3.AxisY.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram3.AxisY.Label.Font = new System.Drawing.Font("Tahoma", 6F);
            xyDiagram3.AxisY.Label.TextPattern = "{V:P0}";
            xyDiagram3.AxisY.Label.Visible = false;
            xyDiagram3.AxisY.MinorCount = 1;
            xyDiagram3.AxisY.NumericScaleOptions.AutoGrid = false;
            xyDiagram3.AxisY.NumericScaleOptions.GridSpacing = 0.1D;
            xyDiagram3.AxisY.Tickmarks.Length = 3;
            xyDiagram3.AxisY.Tickmarks.MinorLength = 1;
            xyDiagram3.AxisY.Tickmarks.MinorVisible = false;
            xyDiagram3.AxisY.Title.Font = new System.Drawing.Font("Tahoma", 7F);
            xyDiagram3.AxisY.Title.Text = "Hours";
            xyDiagram3.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram3.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram3.AxisY.VisualRange.Auto = false;
            xyDiagram3.AxisY.VisualRange.AutoSideMargins = false;
            xyDiagram3.AxisY.VisualRange.EndSideMargin = 0D;
            xyDiagram3.AxisY.VisualRange.MaxValueSerializable = "1";
            xyDiagram3.AxisY.VisualRange.MinValueSerializable = "0";
            xyDiagram3.AxisY.VisualRange.StartSideMargin = 0D;
            xyDiagram3.AxisY.WholeRange.Auto = false;
            xyDiagram3.AxisY.WholeRange.AutoSideMargins = false;
            xyDiagram3.AxisY.WholeRange.EndSideMargin = 0D;
            xyDiagram3.AxisY.WholeRange.MaxValueSerializable = "1";
            xyDiagram3.AxisY.WholeRange.MinValueSerializable = "0";
            xyDiagram3.AxisY.WholeRange.StartSideMargin = 0D;
            xyDiagram3.LabelsResolveOverlappingMinIndent = 0;
            secondaryAxisX1.AxisID = 0;
            customAxisLabel16.AxisValueSerializable = "0.5";
            customAxisLabel16.Name = "Label 1";
            customAxisLabel17.AxisValueSerializable = "1.5";
            customAxisLabel17.Name = "Label 2";
            customAxisLabel18.AxisValueSerializable = "2.5";
            customAxisLabel18.Name = "Label 3";
            secondaryAxisX1.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel16,
            customAxisLabel17,
            customAxisLabel18});
            secondaryAxisX1.Label.Font = new System.Drawing.Font("Tahoma", 7F);
            secondaryAxisX1.Name = "Secondary AxisX 1";
            secondaryAxisX1.Tickmarks.MinorVisible = false;
            secondaryAxisX1.Tickmarks.Visible = false;
            secondaryAxisX1.Visibility = DevExpress.Utils.DefaultBoolean.False;
            secondaryAxisX1.VisibleInPanesSerializable = "-1";
            secondaryAxisX1.VisualRange.Auto = false;
            secondaryAxisX1.VisualRange.AutoSideMargins = false;
            secondaryAxisX1.VisualRange.EndSideMargin = 0D;
            secondaryAxisX1.VisualRange.MaxValueSerializable = "3";
            secondaryAxisX1.VisualRange.MinValueSerializable = "0";
            secondaryAxisX1.VisualRange.StartSideMargin = 0D;
            secondaryAxisX1.WholeRange.Auto = false;
            secondaryAxisX1.WholeRange.AutoSideMargins = false;
            secondaryAxisX1.WholeRange.EndSideMargin = 0D;
            secondaryAxisX1.WholeRange.MaxValueSerializable = "3";
            secondaryAxisX1.WholeRange.MinValueSerializable = "0";
            secondaryAxisX1.WholeRange.StartSideMargin = 0D;
            xyDiagram3.SecondaryAxesX.AddRange(new DevExpress.XtraCharts.SecondaryAxisX[] {
            secondaryAxisX1});
            this.nonFeeTargetChart.Diagram = xyDiagram3;
            this.nonFeeTargetChart.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Center;
            this.nonFeeTargetChart.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.TopOutside;
            this.nonFeeTargetChart.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.nonFeeTargetChart.Legend.Font = new System.Drawing.Font("Tahoma", 7F);
            this.nonFeeTargetChart.Legend.MarkerSize = new System.Drawing.Size(10, 10);
            this.nonFeeTargetChart.Legend.Name = "Default Legend";
            this.nonFeeTargetChart.Location = new System.Drawing.Point(0, 18);
            this.nonFeeTargetChart.Name = "nonFeeTargetChart";
            fullStackedBarSeriesLabel6.BackColor = System.Drawing.Color.White;
            fullStackedBarSeriesLabel6.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fullStackedBarSeriesLabel6.TextPattern = "{V:F1}h";
            series11.Label = fullStackedBarSeriesLabel6;
            series11.LegendTextPattern = "{VP:G4}";
            series11.Name = "Chargeable";
            series11.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint31,
            seriesPoint32,
            seriesPoint33});
            series11.ValueDataMembersSerializable = "DailyTarget";
            sideBySideFullStackedBarSeriesView7.Color = System.Drawing.Color.RoyalBlue;
            sideBySideFullStackedBarSeriesView7.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideFullStackedBarSeriesView7.StackedGroupSerializable = "A";
            series11.View = sideBySideFullStackedBarSeriesView7;
            fullStackedBarSeriesLabel7.Font = new System.Drawing.Font("Tahoma", 7F);
            fullStackedBarSeriesLabel7.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            fullStackedBarSeriesLabel7.TextPattern = "{V:F1}h";
            series12.Label = fullStackedBarSeriesLabel7;
            series12.Name = "Non-Chargeable";
            series12.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint34,
            seriesPoint35,
            seriesPoint36});
            sideBySideFullStackedBarSeriesView8.StackedGroupSerializable = "A";
            series12.View = sideBySideFullStackedBarSeriesView8;
            fullStackedBarSeriesLabel8.BackColor = System.Drawing.Color.White;
            fullStackedBarSeriesLabel8.Border.Color = System.Drawing.Color.LightGray;
            fullStackedBarSeriesLabel8.Font = new System.Drawing.Font("Tahoma", 7F);
            fullStackedBarSeriesLabel8.TextColor = System.Drawing.Color.DimGray;
            fullStackedBarSeriesLabel8.TextPattern = "{V:F1}h";
            series13.Label = fullStackedBarSeriesLabel8;
            series13.Name = "Total";
            series13.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint37,
            seriesPoint38,
            seriesPoint39});
            series13.ShowInLegend = false;
            sideBySideFullStackedBarSeriesView9.BarWidth = 0.1D;
            sideBySideFullStackedBarSeriesView9.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            sideBySideFullStackedBarSeriesView9.Color = System.Drawing.Color.Transparent;
            sideBySideFullStackedBarSeriesView9.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideFullStackedBarSeriesView9.StackedGroupSerializable = "B";
            series13.View = sideBySideFullStackedBarSeriesView9;
            series13.Visible = false;
            this.nonFeeTargetChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series11,
        series12,
        series13};
            this.nonFeeTargetChart.SeriesTemplate.View = sideBySideFullStackedBarSeriesView10;
            this.nonFeeTargetChart.SideBySideBarDistanceFixed = 0;
            this.nonFeeTargetChart.Size = new System.Drawing.Size(234, 205);
            this.nonFeeTargetChart.SmallChartText.Font = new System.Drawing.Font("Tahoma", 6F);
            this.nonFeeTargetChart.TabIndex = 16;
            this.nonFeeTargetChart.Visible = false;
            this.nonFeeTargetChart.DoubleClick += new System.EventHandler(this.feeTargetChart_DoubleClick);
            this.nonFeeTargetChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.feeTargetChart_MouseUp);
            // 
            // calendarPanel
            // 
            this.calendarPanel.AutoSize = true;
            this.calendarPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.calendarPanel.Location = new System.Drawing.Point(16, 2);
            this.calendarPanel.Name = "calendarPanel";
            this.calendarPanel.Size = new System.Drawing.Size(0, 0);
            this.calendarPanel.TabIndex = 20;
            // 
            // workItemEntryListViewPanel
            // 
            this.workItemEntryListViewPanel.Controls.Add(this.xtraTabControl1);
            this.workItemEntryListViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workItemEntryListViewPanel.Location = new System.Drawing.Point(0, 0);
            this.workItemEntryListViewPanel.Name = "workItemEntryListViewPanel";
            this.workItemEntryListViewPanel.Size = new System.Drawing.Size(636, 665);
            this.workItemEntryListViewPanel.TabIndex = 22;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(636, 665);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.tablePanel1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(634, 640);
            this.xtraTabPage1.Text = "Timesheets";
            // 
            // tablePanel1
            // 
            this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 5F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel1.Location = new System.Drawing.Point(56, 0);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(8, 8);
            this.tablePanel1.TabIndex = 0;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(634, 640);
            this.xtraTabPage2.Text = "Schedule";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.workItemEntryListViewPanel);
            this.panel1.Controls.Add(this.calendarPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(250, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 665);
            this.panel1.TabIndex = 0;
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.selectedDayBarButtonItem,
            this.pendingEntryFilterBarButtonItem,
            this.openMatterBarButtonItem,
            this.billerFilterBarEditItem,
            this.tabBarCheckItem,
            this.chartDailyTargetUnitsBarButton,
            this.chartBudgetAmountBarButton});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 27;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.workItemRibbonPageCategory});
            this.ribbonControl1.PageHeaderItemLinks.Add(this.selectedDayBarButtonItem);
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.billerLookUpEdit,
            this.repositoryItemLookUpEdit2,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemMonth1,
            this.repositoryItemMonth2,
            this.repositoryItemRichTextEdit1,
            this.employeeSearchLookUpEdit});
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(886, 100);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Below;
            this.ribbonControl1.Visible = false;
            // 
            // selectedDayBarButtonItem
            // 
            this.selectedDayBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.selectedDayBarButtonItem.Caption = "Selected Day";
            this.selectedDayBarButtonItem.Down = true;
            this.selectedDayBarButtonItem.Id = 0;
            this.selectedDayBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedDayBarButtonItem.ImageOptions.Image")));
            this.selectedDayBarButtonItem.Name = "selectedDayBarButtonItem";
            toolTipTitleItem8.Text = "Selected Day";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Show only timesheet and cost recovery entries for the day selected in the calenda" +
    "r.";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.selectedDayBarButtonItem.SuperTip = superToolTip8;
            this.selectedDayBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.selectedDayBarButtonItem_ItemClick);
            // 
            // pendingEntryFilterBarButtonItem
            // 
            this.pendingEntryFilterBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.pendingEntryFilterBarButtonItem.Caption = "Pending Entries";
            this.pendingEntryFilterBarButtonItem.Id = 1;
            this.pendingEntryFilterBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pendingEntryFilterBarButtonItem.ImageOptions.Image")));
            this.pendingEntryFilterBarButtonItem.Name = "pendingEntryFilterBarButtonItem";
            toolTipTitleItem9.Text = "Pending Entries";
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = "Show only timesheet and cost recovery entries that have not been marked as comple" +
    "ted.\r\n\r\nOnly completed entries can be billed. Once completed, the item may not be" +
    " changed.";
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.pendingEntryFilterBarButtonItem.SuperTip = superToolTip9;
            this.pendingEntryFilterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pendingEntryFilterBarButtonItem_ItemClick);
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Open Matter";
            this.openMatterBarButtonItem.Id = 4;
            this.openMatterBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("openMatterBarButtonItem.ImageOptions.Image")));
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            // 
            // billerFilterBarEditItem
            // 
            this.billerFilterBarEditItem.Edit = this.employeeSearchLookUpEdit;
            this.billerFilterBarEditItem.EditWidth = 125;
            this.billerFilterBarEditItem.Id = 16;
            this.billerFilterBarEditItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Employees_16;
            this.billerFilterBarEditItem.Name = "billerFilterBarEditItem";
            toolTipTitleItem10.Text = "Filter By Employee";
            toolTipItem10.LeftIndent = 6;
            toolTipItem10.Text = "Show only timesheet and cost recovery entries billed by the selected employee.";
            superToolTip10.Items.Add(toolTipTitleItem10);
            superToolTip10.Items.Add(toolTipItem10);
            this.billerFilterBarEditItem.SuperTip = superToolTip10;
            this.billerFilterBarEditItem.EditValueChanged += new System.EventHandler(this.billerFilterBarEditItem_EditValueChanged);
            // 
            // employeeSearchLookUpEdit
            // 
            this.employeeSearchLookUpEdit.AutoHeight = false;
            this.employeeSearchLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeSearchLookUpEdit.Name = "employeeSearchLookUpEdit";
            this.employeeSearchLookUpEdit.NullText = "[Select Employee]";
            this.employeeSearchLookUpEdit.PopupView = this.repositoryItemSearchLookUpEdit1View;
            // 
            // repositoryItemSearchLookUpEdit1View
            // 
            this.repositoryItemSearchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemSearchLookUpEdit1View.Name = "repositoryItemSearchLookUpEdit1View";
            this.repositoryItemSearchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemSearchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Work Item Entry";
            this.tabBarCheckItem.Id = 23;
            this.tabBarCheckItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("tabBarCheckItem.ImageOptions.Image")));
            this.tabBarCheckItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("tabBarCheckItem.ImageOptions.LargeImage")));
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            // 
            // chartDailyTargetUnitsBarButton
            // 
            this.chartDailyTargetUnitsBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.chartDailyTargetUnitsBarButton.Caption = "Base on Targets";
            this.chartDailyTargetUnitsBarButton.Down = true;
            this.chartDailyTargetUnitsBarButton.GroupIndex = 10;
            this.chartDailyTargetUnitsBarButton.Id = 24;
            this.chartDailyTargetUnitsBarButton.Name = "chartDailyTargetUnitsBarButton";
            this.chartDailyTargetUnitsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.chartDailyTargetUnitsBarButton_ItemClick);
            // 
            // chartBudgetAmountBarButton
            // 
            this.chartBudgetAmountBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.chartBudgetAmountBarButton.Caption = "Base on Budget";
            this.chartBudgetAmountBarButton.GroupIndex = 10;
            this.chartBudgetAmountBarButton.Id = 25;
            this.chartBudgetAmountBarButton.Name = "chartBudgetAmountBarButton";
            this.chartBudgetAmountBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.chartBudgetAmountBarButton_ItemClick);
            // 
            // workItemRibbonPageCategory
            // 
            this.workItemRibbonPageCategory.Name = "workItemRibbonPageCategory";
            this.workItemRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.workItemFeatureRibbonPage});
            this.workItemRibbonPageCategory.Text = "Timesheet";
            // 
            // workItemFeatureRibbonPage
            // 
            this.workItemFeatureRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.filterRibbonPageGroup});
            this.workItemFeatureRibbonPage.Name = "workItemFeatureRibbonPage";
            this.workItemFeatureRibbonPage.Text = "Timesheet";
            // 
            // filterRibbonPageGroup
            // 
            this.filterRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.filterRibbonPageGroup.ItemLinks.Add(this.selectedDayBarButtonItem);
            this.filterRibbonPageGroup.ItemLinks.Add(this.pendingEntryFilterBarButtonItem);
            this.filterRibbonPageGroup.ItemLinks.Add(this.billerFilterBarEditItem);
            this.filterRibbonPageGroup.MergeOrder = 100;
            this.filterRibbonPageGroup.Name = "filterRibbonPageGroup";
            this.filterRibbonPageGroup.Text = "Filters";
            // 
            // billerLookUpEdit
            // 
            this.billerLookUpEdit.AutoHeight = false;
            this.billerLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billerLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ShortName", "Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.billerLookUpEdit.DataSource = this.employeeBindingSource;
            this.billerLookUpEdit.DisplayMember = "ShortName";
            this.billerLookUpEdit.Name = "billerLookUpEdit";
            this.billerLookUpEdit.NullText = "";
            this.billerLookUpEdit.ValueMember = "EmployeeID";
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // repositoryItemLookUpEdit2
            // 
            this.repositoryItemLookUpEdit2.AutoHeight = false;
            this.repositoryItemLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit2.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ShortName", "ShortName", 59, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.repositoryItemLookUpEdit2.DataSource = this.employeeBindingSource;
            this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
            this.repositoryItemLookUpEdit2.ValueMember = "EmployeeID";
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // repositoryItemMonth1
            // 
            this.repositoryItemMonth1.AutoHeight = false;
            this.repositoryItemMonth1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMonth1.Name = "repositoryItemMonth1";
            // 
            // repositoryItemMonth2
            // 
            this.repositoryItemMonth2.AutoHeight = false;
            this.repositoryItemMonth2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMonth2.Name = "repositoryItemMonth2";
            // 
            // repositoryItemRichTextEdit1
            // 
            this.repositoryItemRichTextEdit1.Name = "repositoryItemRichTextEdit1";
            this.repositoryItemRichTextEdit1.ShowCaretInReadOnly = false;
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.explorerDockPanel});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // explorerDockPanel
            // 
            this.explorerDockPanel.Controls.Add(this.dockPanel1_Container);
            this.explorerDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.explorerDockPanel.FloatSize = new System.Drawing.Size(200, 367);
            this.explorerDockPanel.ID = new System.Guid("00bbe748-716c-4937-9f81-2269136ab58b");
            this.explorerDockPanel.Location = new System.Drawing.Point(0, 100);
            this.explorerDockPanel.Name = "explorerDockPanel";
            this.explorerDockPanel.Options.AllowDockBottom = false;
            this.explorerDockPanel.Options.AllowDockFill = false;
            this.explorerDockPanel.Options.AllowDockTop = false;
            this.explorerDockPanel.Options.FloatOnDblClick = false;
            this.explorerDockPanel.Options.ShowCloseButton = false;
            this.explorerDockPanel.OriginalSize = new System.Drawing.Size(250, 200);
            this.explorerDockPanel.Size = new System.Drawing.Size(250, 665);
            this.explorerDockPanel.Text = "Work Item Explorer";
            this.explorerDockPanel.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.explorerDockPanel_VisibilityChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.feeTargetPanel);
            this.dockPanel1_Container.Controls.Add(this.matterSummaryLayoutPanel);
            this.dockPanel1_Container.Controls.Add(this.monthCalendar);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 26);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Padding = new System.Windows.Forms.Padding(3);
            this.dockPanel1_Container.Size = new System.Drawing.Size(243, 636);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // monthCalendar
            // 
            // 
            // monthCalendar.CalendarTimeProperties
            // 
            this.monthCalendar.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.monthCalendar.DateTime = new System.DateTime(2022, 3, 15, 0, 0, 0, 0);
            this.monthCalendar.Dock = System.Windows.Forms.DockStyle.Top;
            this.monthCalendar.EditValue = new System.DateTime(2022, 3, 15, 0, 0, 0, 0);
            this.monthCalendar.Location = new System.Drawing.Point(3, 3);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.SelectionMode = DevExpress.XtraEditors.Repository.CalendarSelectionMode.Multiple;
            this.monthCalendar.ShowYearNavigationButtons = DevExpress.Utils.DefaultBoolean.False;
            this.monthCalendar.Size = new System.Drawing.Size(237, 235);
            this.monthCalendar.TabIndex = 0;
            this.monthCalendar.CustomDrawDayNumberCell += new DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler(this.monthCalendar_CustomDrawDayNumberCell);
            this.monthCalendar.DateTimeChanged += new System.EventHandler(this.monthCalendar_EditDateModified);
            // 
            // chartPopupMenu
            // 
            this.chartPopupMenu.ItemLinks.Add(this.chartDailyTargetUnitsBarButton);
            this.chartPopupMenu.ItemLinks.Add(this.chartBudgetAmountBarButton);
            this.chartPopupMenu.Name = "chartPopupMenu";
            this.chartPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // WorkItemEntryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.explorerDockPanel);
            this.Controls.Add(this.ribbonControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "WorkItemEntryView";
            this.Size = new System.Drawing.Size(886, 765);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartBindingSource)).EndInit();
            this.matterSummaryLayoutPanel.ResumeLayout(false);
            this.matterSummaryLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
            this.feeTargetPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.budgetTargetChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeTargetChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fullStackedBarSeriesLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideFullStackedBarSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nonFeeTargetChart)).EndInit();
            this.workItemEntryListViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeSearchLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billerLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMonth1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMonth2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.explorerDockPanel.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanel1_Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monthCalendar.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
