/*
 * A smart-part view that lists the reports the user may run, grouped by category in a nav bar,
 * shows the chosen report's parameter control, and runs the report on a background task. The
 * presenter is injected through the ReportListViewPresenter setter, and its OnViewSet fills the
 * list through SetReports. Clicking an item creates that report's controller and parameter view.
 * Run builds a ReportContext in two passes on the UI thread and executes it on a worker, which
 * sends results and errors back with Invoke. _reportWorker and _cancellationTokenSource are shared
 * by Run, Cancel and the worker, and the help panel and the report area swap visibility.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

using LANBEREX.WebService.ServiceContracts;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class ReportListView2 : BaseView, IReportListView
    {

        #region Fields and Propoerties

        /// <summary>
        /// Print preview smart part. It is assigned only in SetReport, and only when the work item
        /// has no smart part named "PreviewSmartPart" yet; parameterView_RefreshReport reads it.
        /// </summary>
        private PrintPreviewView _Previewer;
        private ReportListViewPresenter _presenter;
        /// <summary>
        /// Context of the nav-bar item clicked last. runReportButton_Click and ShowReport read it,
        /// so Run needs an earlier item click.
        /// </summary>
        private ReportExecutionContext executionContext;
        /// <summary>
        /// Busy flag for Run and Cancel: it is non-null while a run is in progress. The cancel
        /// handler or the worker's finally block sets it back to null, both on the UI thread.
        /// </summary>
        Task _reportWorker = null;
        DockingWorkspace dockWorkspace;
        /// <summary>
        /// A new source is created for each run. The cancel handler signals it, and the worker
        /// checks its token to drop the results.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [CreateNew]
        public ReportListViewPresenter ReportListViewPresenter
        {
            // Wires the presenter to this view and registers a DockingWorkspace over the
            // designer's dockManager in the presenter's work item. This relies on
            // InitializeComponent having already created dockManager, which the constructor does
            // before property injection.
            set
            {
                this._presenter = value;
                this._presenter.View = this;

                //  Create a DocingWorkspace
                dockWorkspace = new DockingWorkspace(this.dockManager);
                this._presenter.WorkItem.Workspaces.Add(dockWorkspace, "MultitaskingContextWorkspace");

            }
        }

        #endregion

        #region Constructors

        public ReportListView2()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Notifies the presenter, then opens the help page from the application base directory, or
        /// a blank page if the file is missing. The help panel starts visible and the report area
        /// hidden until a report is chosen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();

            string help = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Help\ReportBrowser.xml");
            if (System.IO.File.Exists(help))
            {
                webBrowser1.Navigate(help);
            }
            else
            {
                webBrowser1.Navigate("about:blank");
            }

            webPanelControl.Visible = true;
            splitContainerControl2.Visible = false;
        }

        /// <summary>
        /// Switches to the report area. When a parameter view is given, it hands over the report,
        /// shows the parameter group and listens for RefreshReport. The preview smart part is
        /// created at most once per work item, and the placeholder takes it because its
        /// SmartPartName matches.
        /// </summary>
        public void SetReport(XtraReport report, ReportParameterView parameterView)
        {
            webPanelControl.Visible = false;
            splitContainerControl2.Visible = true;

            // Display the report params
            if (parameterView != null)
            {
                parameterView.Report = report;
                reportParametersGroupControl.Visible = true;
                parameterView.RefreshReport += new EventHandler<ReportParameterEventArgs>(parameterView_RefreshReport);
            }
            else
            {
                reportParametersGroupControl.Visible = false;
            }

            if (!this._presenter.WorkItem.SmartParts.Contains("PreviewSmartPart"))
            {
                ManagedObjectCollection<object> smartparts = this._presenter.WorkItem.SmartParts;
                _Previewer = smartparts.AddNew<PrintPreviewView>("PreviewSmartPart");

                //Place Preview SmartPart into placeholder
                previewSmartPartPlaceholder.SmartPart = _Previewer;
            }
        }

        /// <summary>
        /// Adds the previewer's ribbon page to the "ContextualMainMenu" site if it is not there
        /// yet. It selects that page when it is attached to a ribbon, then opens the report carried
        /// in the event args.
        /// </summary>
        void parameterView_RefreshReport(object sender, ReportParameterEventArgs e)
        {
            webPanelControl.Visible = false;
            splitContainerControl2.Visible = true;

            var ribbonSite = this.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (!ribbonSite.Contains(_Previewer.RibbonPage))
            {
                ribbonSite.Add(_Previewer.RibbonPage);
            }
            if (_Previewer.RibbonPage.Ribbon != null)
            {
                _Previewer.RibbonPage.Ribbon.SelectedPage = _Previewer.RibbonPage;
            }

            this._Previewer.OpenReport(e.Report);
        }

        /// <summary>
        /// Rebuilds the nav bar from scratch. Categories are flattened, skipping null lists, and
        /// de-duplicated in order of first appearance, with one group per category. A report is
        /// listed under each of its categories. Example: A{X,Y}, B{Y}, C(null) gives group X with A
        /// and group Y with A and B; C is not listed. Links keep the input order.
        /// </summary>
        public void SetReports(IList<ReportInfo> reports)
        {
            //  clear it
            reportsNavBarControl.Items.Clear();
            reportsNavBarControl.Groups.Clear();

            //  show it
            foreach (var category in reports.Select(r => r.Categories).Aggregate(new List<String>(), (cats, c) => { if (c != null) { cats.AddRange(c); } return cats; }).Distinct())
            {
                //  generate group
                NavBarGroup group = reportsNavBarControl.Groups.Add();
                group.Caption = category;

                //  add group items
                foreach (var report in reports.Where(r => r.Categories != null && r.Categories.Contains(category)))
                {
                    NavBarItemLink item = group.AddItem();

                    item.ItemName = report.DisplayName;
                    item.Item.Caption = report.DisplayName;

                    // Add handler for each NavBarItemLink thereby achiving single click behavior for it
                    item.Item.LinkClicked += new NavBarLinkEventHandler(Item_LinkClicked);

                    // Each link gets its own ReportExecutionContext, so a report listed in two
                    // categories has two separate contexts.
                    item.Item.Tag = new ReportExecutionContext(report);
                }
            }
        }

        /// <summary>
        /// Creates a controller from the clicked link's context and registers it in the work item.
        /// It then puts that controller's parameter control in place of whatever the parameter
        /// group held before.
        /// </summary>
        private void Item_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            webPanelControl.Visible = false;
            splitContainerControl2.Visible = true;

            executionContext = (ReportExecutionContext)e.Link.Item.Tag;

            // Create the controller for the selected report
            executionContext.CreateController();

            //Add the controller to the workitem
            var controller = executionContext.Controller;

            this.WorkItem.Items.Add(controller);

            // Get reference to the parameter control
            Control c = (Control)controller.ParameterView;
            // The controller stays in the work item until its parameter control is disposed.
            c.Disposed += (s1, e1) => { WorkItem.Items.Remove(controller); };

            // Reset the controls on the panel
            reportParametersGroupControl.Controls.Clear();
            // Add the parameter control
            reportParametersGroupControl.Controls.Add(c);
            //  Make sure it's docked
            c.Dock = DockStyle.Fill;
            //  show the report name
            reportParametersGroupControl.Text = executionContext.ReportInfo.DisplayName;
            // The splitter follows the parameter control's minimum height plus a margin. Example:
            // a minimum height of 80 puts the splitter at 95.
            splitContainerControl2.SplitterPosition = c.MinimumSize.Height + 15;

        }

        #region Run Report

        /// <summary>
        /// Refuses to start while _reportWorker is set. Otherwise it runs ConstructReport and then
        /// PrepareCriteria on the UI thread, and only Execute goes to a worker task. Run and Cancel
        /// are swapped before the task starts.
        /// </summary>
        private void runReportButton_Click(object sender, EventArgs e)
        {

            if (_reportWorker != null)
            {
                MessageBox.Show("A report is currently being generated.  Please wait for it to complete or cancel the request before generating another.",
                                "Run Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            //
            // Construct/initialize
            //
            var controller = executionContext.Controller;
            controller.ReportInfo = executionContext.ReportInfo;

            //
            // 1st pass - construct new ReportContext
            //

            ReportContext reportContext = new ReportContext();
            controller.ConstructReport(reportContext);


            //
            // 2nd pass - populate ReportContext with params
            //
            controller.PrepareCriteria(reportContext);

            //
            // 3rd pass - execute
            //
            this.Cursor = Cursors.WaitCursor;
            cancelReportButton.Enabled = true;
            runReportButton.Enabled = false;
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = _cancellationTokenSource.Token;

            // The token is also passed to StartNew, so a cancel that comes before the task starts
            // skips the body entirely.
            _reportWorker = Task.Factory.StartNew(() =>
            {
                try
                {
                    // Executed in the background, this could become very slow
                    controller.Execute(reportContext, cancellationToken);

                    // Invoke blocks the worker until the UI delegate finishes. If Cancel was
                    // pressed meanwhile, the finished result is discarded instead of shown.
                    this.Invoke(new Action(() =>
                    {
                        // Has to be executed on the UI thread
                        if (!cancellationToken.IsCancellationRequested)
                        {
                            ShowReport(controller, reportContext);
                        }
                    }));
                }
                catch (ThreadAbortException)
                {
                    // We canceled
                    // ignored
                }
                catch (OperationCanceledException)
                {
                    // We canceled
                    // ignored
                }
                catch (Exception ex)
                {
                    // Any other failure is reported on the UI thread through the global error
                    // event topic.
                    this.Invoke(new Action(() =>
                    {
                        ShowErrorMessage(ex);
                    }));

                }
                finally
                {
                    // This restores the cursor and buttons whether the run succeeded or failed; a
                    // cancelled run was already restored by the cancel handler.
                    this.Invoke(new Action(() =>
                    {
                        // Checking this run's own token also matters if Cancel was followed by a
                        // new Run. The old worker then skips this block, so it does not clear the
                        // new run's _reportWorker or buttons.
                        if (!cancellationToken.IsCancellationRequested)
                        {
                            this.Cursor = Cursors.Default;
                            cancelReportButton.Enabled = false;
                            runReportButton.Enabled = true;
                            _reportWorker = null;
                        }
                    }));
                }

            }, cancellationToken);
        }

        /// <summary>
        /// Fires the global "ShowErrorMessage" event topic on the root work item with the exception
        /// wrapped. Subscribers decide how it is shown.
        /// </summary>
        private void ShowErrorMessage(Exception ex)
        {
            this.WorkItem.RootWorkItem.EventTopics["E:Infrastructure.Interface.ShowErrorMessage"].Fire(this, new EventArgs<Exception>(ex), this.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Calls DisplayReport, then previews the result only if it is an XtraReport, titled with
        /// the report's display name. The callback disposes the report once the printing service is
        /// done with it, and other result types get no preview here.
        /// </summary>
        private void ShowReport(IReportController controller, ReportContext reportContext)
        {
            //
            // Show a preview
            //
            controller.DisplayReport(reportContext);

            if (controller.Report != null)
            {
                // Can the created report be previewed directly?
                if (controller.Report is DevExpress.XtraReports.UI.XtraReport)
                {
                    // Yes, Show in preview and clean it up afterwards
                    PrintingService.ShowPrintPreview(executionContext.ReportInfo.DisplayName, controller.Report, delegate(object report) { ((DevExpress.XtraReports.UI.XtraReport)report).Dispose(); }, null);
                }
            }
        }

        #endregion

        #region Cancel Report

        /// <summary>
        /// Signals the token and resets the UI at once, without waiting for the task. The worker
        /// stops early only if Execute observes the token; otherwise its result is dropped by the
        /// cancellation checks.
        /// </summary>
        private void cancelReportButton_Click(object sender, EventArgs e)
        {
            if (_reportWorker != null)
            {
                _cancellationTokenSource.Cancel();
                _reportWorker = null;
                this.Cursor = Cursors.Default;
                cancelReportButton.Enabled = false;
                runReportButton.Enabled = true;
            }

        }

        #endregion


        #endregion
    }
}
