/*
 * Edits and runs scheduled report jobs. GetDisplayName and Execute read the job's serialized
 * ScheduledReportJobData, and Modify shows a modal recurrence editor and saves the job if the user
 * confirms. Execute runs under the job's run-as user. A background producer gets items from a
 * report presenter, processes them and adds them to a blocking queue. Meanwhile the calling thread
 * passes that queue's consuming enumerable to the distribution service, using the distributors
 * that the job's channel options select. The producer must mark the queue complete, or the
 * consuming enumerable never ends and the wait for distribution never returns.
 */
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Client.Interface.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using B = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.ScheduledJobs {
    public class ScheduledReportJobUIHandler : IScheduledJobUIHandler {

        private static ILog Log = LogManager.GetCurrentClassLogger();

        [ServiceDependency]
        public IJobSchedulerService JobScheduler { get; set; }
        [ServiceDependency]
        public IDistributionService DistributionService { get; set; }
        [ServiceDependency]
        public IScheduledReportRegistry ReportRegistry { get; set; }
        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService Translator { get; set; }        
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IProfileService ProfileService { get; set; }
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IPermissionsRegistryService PermissionsRegistry { get; set; }
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }        

        public ScheduledReportJobUIHandler() {
            
        }

        public void Initialise(string jobData) {
        }

        /// <summary>
        /// Any failure while reading the job data, including a null result, is swallowed. A blank
        /// or whitespace-only display name, such as "  ", falls back to "Scheduled Report".
        /// </summary>
        public string GetDisplayName(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIScheduledJob job) {
            string reportName = null;
            try {
                var reportSpec = SerializationUtils.GetObject<ScheduledReportJobData>(job.JobData);
                reportName = reportSpec.ReportDisplayName;
            } catch {
            }

            return !string.IsNullOrWhiteSpace(reportName) ? reportName : "Scheduled Report";
        }

        public void Modify(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIScheduledJob scheduledJob) {
            // The child work item holds the modal editor only while it is open and is disposed at
            // the end of the using block.
            using (var modalWindowWorkItem = WorkItem.WorkItems.AddNew<WorkItem>()) {
                var recurrenceEdit = new RecurrenceEditView(scheduledJob);
                modalWindowWorkItem.SmartParts.Add(recurrenceEdit);
                modalWindowWorkItem.Workspaces["ModalWindows"].Show(recurrenceEdit,
                    new WindowSmartPartInfo() { Title = "Schedule Report", Modal = true });
                // DialogResult is read once Show returns, and the job is saved from
                // scheduledJob.Inner only when the user confirmed.
                if (recurrenceEdit.DialogResult == DialogResult.OK) {
                    JobScheduler.CreateOrUpdateJob(Translator.Translate<LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData>(scheduledJob.Inner), true, false);
                }
                recurrenceEdit.Dispose();
            }
        }

        public void Execute(UIJobExecutionContext context) {            
            // This runs before the try block, so a deserialization failure is thrown to the caller
            // and is not reported through OnCompleted.
            var reportSpec = SerializationUtils.GetObject<ScheduledReportJobData>(context.ScheduledJob.JobData);
            var sj = context.ScheduledJob;
            // Jobs with any other name return without calling OnCompleted.
            if (sj.JobName == "ScheduledReport") {
                // The queue hands successfully processed items to distribution. allItems records
                // every item found, including those whose processing failed, for the summary at
                // the end.
                var queue = new BlockingCollection<B.IDistributableItem>();
                var allItems = new ConcurrentQueue<B.IDistributableItem>();
                try {
                    using (Impersonate(sj.RunAsUserID)) {
                        // The producer task is not awaited. The calling thread learns that it has
                        // ended only when it marks the queue complete.
                        Task.Factory.StartNew(() => {
                            IBatchReportTaskPresenter presenter = null;

                            try {
                                // If GetPresenter returns null, the FindItems call throws, and the
                                // finally block still completes the queue, so distribution ends
                                // with nothing to send.
                                presenter = GetPresenter(reportSpec.ReportName);

                                foreach (var item in presenter.FindItems(reportSpec.Criteria)) {
                                    // IsCompleted is true only after adding has been marked
                                    // complete and the queue is empty, which stops the loop once
                                    // the queue has been closed elsewhere.
                                    if (queue.IsCompleted) return;
                                    // Items are recorded before processing, so failed items still
                                    // count in the final error summary.
                                    allItems.Enqueue(item);
                                    try {
                                        presenter.Process(item);
                                        queue.Add(item);
                                    } catch (Exception ex) {
                                        Log.ErrorFormat("Failed to generate report {0}", ex, reportSpec.ReportName);
                                        // A failed item is not added to the queue, so it is never
                                        // distributed, but its exception stays on the item for the
                                        // summary.
                                        item.Exceptions.Add(ex);
                                    }
                                }
                            } finally {
                                // Completing the queue ends GetConsumingEnumerable, which lets
                                // DistributeItems finish and the wait loop below exit.
                                if (!queue.IsCompleted) queue.CompleteAdding();
                                if (presenter != null) WorkItem.Items.Remove(presenter);                                
                            }
                        });

                        // Only distributors whose ChannelName is a key in ChannelOptions are used,
                        // and each gets a config built from that channel's string. For example,
                        // with options only for "Email" and distributors Email and Fax, only Email
                        // is used.
                        var distributors = DistributionService.GetDistributors()
                            .Where(d => reportSpec.ChannelOptions.ContainsKey(d.ChannelName))
                            .ToDictionary(d => d, d => d.CreateConfig(reportSpec.ChannelOptions[d.ChannelName]));
                        // Both callbacks do nothing. The result message relies only on the
                        // Exceptions lists of the items.
                        var callbacks = new DistributionCallbacks() {
                            OnProcessed = (item, result) => { },
                            OnCompleted = ex => { }
                        };
                        // The service consumes items while the producer is still adding them, so
                        // generating reports and distributing them overlap.
                        var distributionTask = DistributionService.DistributeItems(queue.GetConsumingEnumerable(), distributors, callbacks);
                        // Polls in 100 ms steps and leaves the loop once the task finishes.
                        while (!distributionTask.Wait(100)) { }

                        foreach (var item in distributors.Keys)
                            WorkItem.Items.Remove(item);
                    }

                    // Every item found is recorded, so this search covers failed and delivered
                    // items; the job reports success even with errors.
                    var firstEx = allItems.SelectMany(i => i.Exceptions).FirstOrDefault();
                    // For example, if the second of three items failed with "Timeout", the message
                    // is "Done with error(s): Timeout".
                    var resultMessage = firstEx == null ? "Done" : "Done with error(s): " + firstEx.Message;
                    context.OnCompleted(new JobExecutionResult() { Succeeded = true, Message = resultMessage });
                } catch (Exception ex) {
                    // This path catches failures in impersonation, distributor setup or the wait
                    // itself. A faulted distribution task arrives as an AggregateException from
                    // Wait.
                    queue.CompleteAdding();
                    queue.Dispose();
                    context.OnCompleted(new JobExecutionResult() { Succeeded = false, Message = ex.Message });
                }
            }
        }

        /// <summary>
        /// When the current identity is already the target user, the current principal is wrapped
        /// and Impersonate is not called on it. Either way, the caller disposes the returned
        /// context at the end of its using block.
        /// </summary>
        private LANBEREX.Infrastructure.Security.ImpersonationContext Impersonate(long targetUserId) {
            if (LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().UserID == targetUserId)
                return new LANBEREX.Infrastructure.Security.ImpersonationContext(LANBEREX.Infrastructure.Security.BDPrincipal.GetCurrent());

            var tgtPrincipalAgg = ProfileService.Impersonate(targetUserId);
            // Permissions are built from the target user's entitlements as returned by the profile
            // service.
            IList<IPermission> permissions = PermissionsRegistry.ConstructPermissions(tgtPrincipalAgg.User.Entitlements);
            var user = Translator.Translate<LANBEREX.Infrastructure.Domain.User>(tgtPrincipalAgg.User);
            LANBEREX.Infrastructure.Security.BDIdentity bdIdentity;
            // The identity is built from the user's employee record, and any failure there
            // switches to the user's entity record instead. If that lookup also throws, the
            // exception reaches Execute's catch.
            try {
                var employee = Translator.Translate<LANBEREX.Infrastructure.Domain.Employee>(BusinessCoreService.GetEmployeeByUserID(tgtPrincipalAgg.User.User.UserID));
                bdIdentity = new LANBEREX.Infrastructure.Security.BDIdentity(employee, user, tgtPrincipalAgg.User.Groups, tgtPrincipalAgg.User.Entitlements);
            } catch {
                var entity = Translator.Translate<LANBEREX.Infrastructure.Domain.Entity>(BusinessCoreService.GetEntityByUserID(tgtPrincipalAgg.User.User.UserID));
                bdIdentity = new LANBEREX.Infrastructure.Security.BDIdentity(entity, user, tgtPrincipalAgg.User.Groups, tgtPrincipalAgg.User.Entitlements);
            }
            var bdPrincipal = new LANBEREX.Infrastructure.Security.BDPrincipal(bdIdentity, tgtPrincipalAgg.Token, user.UserRoles.Select(ur => ur.Role).ToArray(), permissions);
            var impersonationCtx = new LANBEREX.Infrastructure.Security.ImpersonationContext(bdPrincipal);
            impersonationCtx.Impersonate();
            return impersonationCtx;
        }

        private IBatchReportTaskPresenter GetPresenter(string reportName) {
            // Only an ArgumentException, such as the one a null name causes in the registry's
            // dictionary lookup, becomes null. Other exceptions, like the registry's
            // NotSupportedException for an unknown name, leave this method.
            try { return ReportRegistry.Get(reportName); } catch (ArgumentException) {
                return null;
            }
        }
    }
}
