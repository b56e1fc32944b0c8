/*
 * Hosts batch report task views as tabs over the report panel, with a distribution UI in the
 * bottom panel, and lets the user process, cancel, preview or schedule the active task. The
 * Presenter setter builds and registers the "IssueClientReportWorkspace" workspace and the
 * distribution UI, so it must run before AddTaskView, OnLoad or any button handler. Processing is
 * producer/consumer: a background task processes each distributable item and queues it, while the
 * distribution service consumes the queue with the selected channels and reports back through
 * callbacks. Cancel sets a flag that the producer checks between items. Scheduling stores the
 * active task's criteria and channel settings as a job in the scheduler service.
 */
using Practices = Microsoft.Practices.CompositeUI;
using System;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Library;
using System.Linq;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.ScheduledJobs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.DataTypes;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class IssueClientReportView : BaseView
    {
        /// <summary>
        /// Assigned only by the Presenter setter, and every other member dereferences it.
        /// </summary>
        private IssueClientReportViewPresenter _presenter;
        
        private RibbonTabbedWorkspace ribbonTabbedWorkspace;
        private IDistributionView distroView;

        /// <summary>
        /// Reset to false at the start of each run, set by Cancel, and read by the producer task
        /// after each item.
        /// </summary>
        private bool isCancelRequested;

        /// <summary>
        /// Reused across schedule clicks while the active report name matches
        /// _scheduledJobReportName.
        /// </summary>
        private UIScheduledJob _scheduledJob;
        private string _scheduledJobReportName;

        public IssueClientReportView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates T through the work item so it gets its dependencies, then shows it in the
        /// registered workspace; fails if the Presenter setter has not run, since that is where the
        /// workspace is added.
        /// </summary>
        public void AddTaskView<T>() where T : IBatchReportTaskView
        {
            T taskView = this._presenter.WorkItem.SmartParts.AddNew<T>();
            this._presenter.WorkItem.Workspaces["IssueClientReportWorkspace"].Show(taskView);
        }

        /// <summary>
        /// The framework builds a new presenter and passes it in through this setter.
        /// </summary>
        [CreateNew]
        public IssueClientReportViewPresenter Presenter
        {
            set
            {
                this._presenter = value;

                this.ribbonTabbedWorkspace = new RibbonTabbedWorkspace(issueClientReportRibbonPage, reportPanelControl);
                this._presenter.WorkItem.Workspaces.Add(this.ribbonTabbedWorkspace, "IssueClientReportWorkspace");
                // Keeps the distribution options in step with whichever task view the user
                // activates later.
                this._presenter.WorkItem.Workspaces["IssueClientReportWorkspace"].SmartPartActivated += new EventHandler<WorkspaceEventArgs>(UpdateDistributionViewUI);

                this._presenter.View = this;

                // The returned UI is cast to Control below, so the service must hand back a
                // WinForms control.
                this.distroView = this._presenter.DistributionService.CreateUI(this._presenter.WorkItem);

                Control ctl = (Control)this.distroView;
                ctl.Dock = DockStyle.Fill;
                this.distroPanelControl.Controls.Add(ctl);

                // Applies the options of a part already active when the presenter arrives; the
                // event above only covers later activations.
                if (this.ribbonTabbedWorkspace.ActiveSmartPart != null)
                {
                    var part = this.ribbonTabbedWorkspace.ActiveSmartPart as IBatchReportTaskView;
                    this._presenter.DistributionService.UpdateUI(part.DistributionOptions);
                }
            }
        }


        private void UpdateDistributionViewUI(object sender, EventArgs e)
        {
            // Parts that are not batch report tasks give null here and leave the distribution UI
            // unchanged.
            var part = this.ribbonTabbedWorkspace.ActiveSmartPart as IBatchReportTaskView;
            
            if (part != null)
            {
                this._presenter.DistributionService.UpdateUI(part.DistributionOptions);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The presenter is told the view is ready only after base loading; the ribbon page is
            // then added to the "ContextualMainMenu" site, because the view's own ribbon control
            // is hidden.
            this._presenter.OnViewReady();

            WorkItem.UIExtensionSites["ContextualMainMenu"]
                .Add(issueClientReportRibbonPage);
        }

        private void processButton_Click(object sender, EventArgs e)
        {
            var taskView = this.ribbonTabbedWorkspace.ActiveSmartPart as IBatchReportTaskView;
            if (taskView == null)
                return;

            int itemsDistributedCount = 0;
            int itemsGeneratedCount = 0;

            // Only Cancel stays usable until OnCompleted restores both buttons.
            this.cancelButton.Enabled = true;
            this.processButton.Enabled = false;
            this.isCancelRequested = false;

            // The consuming enumerable blocks until items arrive and ends after CompleteAdding.
            // Example: with three items where Process throws on the second, only items one and
            // three are queued, and item two keeps its exception in item.Exceptions.
            var distributables = new BlockingCollection<IDistributableItem>();
            // Captured by both lambdas: a failure while enumerating DistributableItems itself is
            // reported later in OnCompleted.
            Exception enumerationError = null;

            //dispatch to thread
            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (IDistributableItem item in taskView.DistributableItems)
                    {
                        try
                        {
                            // Drops exceptions from an earlier run so only this run's failures
                            // remain on the item.
                            item.Exceptions.Clear();
                            taskView.Process(item);

                            itemsGeneratedCount ++;
                            distributables.Add(item);
                        }
                        catch (Exception ex)
                        {
                            item.Exceptions.Add(ex);
                        }

                        // Checked after each item, so the current item still finishes and is
                        // queued before the loop stops.
                        if (this.isCancelRequested)
                            break;
                    }
                }
                catch (Exception ex)
                {
                    enumerationError = ex;
                }
                finally
                {
                    // In finally so the consumer's enumeration always ends, even after an
                    // enumeration error or a cancel; otherwise distribution would wait for items
                    // forever.
                    distributables.CompleteAdding();
                }
            });


            var cb = new DistributionCallbacks();
            // Stores each channel result on the item, then disposes the generated content if it is
            // disposable and drops the reference.
            cb.OnProcessed = (item, result) => {
                item.DistributionProcessStatus = result.Success ? DistributionProcessStatus.Succeeded : DistributionProcessStatus.Failed;
                item.StatusMessage = result.Message;
            
                (item.Distributable as System.IDisposable)?.Dispose();
                item.Distributable = null;

                itemsDistributedCount++;

                this.itemsLabelControl.Visible = true;
                // The label shows the generated count, not the distributed count.
                this.itemsLabelControl.Text = $"{itemsGeneratedCount} items processed.";
            };

            cb.OnCompleted = (ex) => {
                // An error from the distribution service takes precedence; otherwise the
                // producer's enumeration error, if any, is shown.
                ex = ex ?? enumerationError;
                
                this.cancelButton.Enabled = false;
                this.processButton.Enabled = true;
                this.itemsLabelControl.Visible = false;

                if (ex != null)
            {
                    this._presenter.ShowMessageDialog($"An unexpected error occurred. \n {ex.Message}", "Client Reports", MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
                else
                {
                    this._presenter.ShowMessageDialog("Statement processing has been completed.",
                        "Client Reports", MessageBoxButtons.OK);
                }
            };

            // Channel selection is read once at click time, so changes made during a run do not
            // affect it.
            IDictionary<IDistributor, IDistributorConfig> channels = distroView.GetSelectedDistributors();

            this._presenter.DistributionService.DistributeItems(distributables.GetConsumingEnumerable(), channels, cb);
        }


        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the item in progress is not interrupted.
            this.isCancelRequested = true;
        }


        /// <summary>
        /// Restores the buttons and shows either the failure message from the event args or the
        /// completion message.
        /// </summary>
        private void processEventArgs_Completed(object sender, ProcessEventArgs e)
        {
            this.cancelButton.Enabled = false;
            this.processButton.Enabled = true;

            if (e.Exception != null)
            {
                this._presenter.ShowMessageDialog("Statement processing failed: " + e.Exception.Message,
                   "Client Reports", MessageBoxButtons.OK);
            }
            else
            {
                this._presenter.ShowMessageDialog("Statement processing has been completed.",
                    "Client Reports", MessageBoxButtons.OK);
            }
        }


        private void previewStatement_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Preview is a no-op unless the active part is a batch report task.
            var taskView = this.ribbonTabbedWorkspace.ActiveSmartPart as IBatchReportTaskView;

            if (null != taskView)
            {
                taskView.Preview();
            }
        }

        private void scheduleBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var taskView = this.ribbonTabbedWorkspace.ActiveSmartPart as IBatchReportTaskView;
            if (taskView == null)
                return;

            // Snapshot of the active task: each selected channel's config is saved as a string
            // keyed by its ChannelName.
            ScheduledReportJobData scheduledJobData = new ScheduledReportJobData()
            {
                Criteria = taskView.GetCriteria(),
                ReportName = taskView.ReportName,
                ReportDisplayName = taskView.ReportDisplayName,
                DistributionOptions = taskView.DistributionOptions,
                ChannelOptions = distroView.GetSelectedDistributors().ToDictionary(dc=> dc.Key.ChannelName, dc=>dc.Value.SaveToString())
            };

            // One job object is reused per report, so scheduling the same report again edits the
            // same job instead of creating a second one.
            if (_scheduledJob == null || _scheduledJobReportName != taskView.ReportName)
            {
                this._scheduledJobReportName = taskView.ReportName;
                // A new job is built only on the first schedule or when the active report changes.
                this._scheduledJob = new UIScheduledJob()
                {
                    DisplayName = taskView.ReportDisplayName,
                    JobCategory = 1,
                    JobName = "ScheduledReport",
                    ExecutesOnUI = true,
                    NonInteractive = true,
                    Title = "Scheduled Report",
                    Description = "Scheduled Report"
                };
            }

            var recurView = new RecurrenceEditView(this._scheduledJob);
            this.WorkItem.SmartParts.Add(recurView);
            // DialogResult is read right after Show, relying on the window being shown modally.
            this.WorkItem.Workspaces["ModalWindows"].Show(recurView, new WindowSmartPartInfo() {Title = "Scheduled Report", Modal = true});

            if (recurView.DialogResult == DialogResult.OK)
            {
                // The job is translated to ScheduledJobData with the report snapshot serialized
                // into JobData; the returned id is kept on the reused job so a later save for the
                // same report carries it.
                ScheduledJobData jobData = this._presenter.EntityTranslatorService.Translate<ScheduledJobData>(this._scheduledJob.Inner);
                jobData.JobData = SerializationUtils.GetString(scheduledJobData);
                Guid jobId = this._presenter.JobSchedulerService.CreateOrUpdateJob(jobData, true, false);
                this._scheduledJob.ScheduledJobID = jobId;
            }
        }
    }
}
