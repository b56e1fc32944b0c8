/*
 * Finalizes the batch of invoices held by the issue-invoice work item and passes them to
 * distribution channels. Commit and Reprint each start a background task that prepares invoices
 * and adds them to a BlockingCollection, then mark it complete. DoDistribute, on the calling
 * thread, consumes that collection through the distribution service and posts a view refresh when
 * it finishes. OnViewSet must run first, because it stores the work item that the other methods
 * read.
 */
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using DistributionProcessStatus = LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionProcessStatus;

namespace LANBEREX.SmartClient.Accounting.Views {

    public class InvoiceFinalizeViewPresenter : BaseInvoicingPresenter<IInvoiceFinalizeView>{

        #region instance variables
        /// <summary>
        /// Set only in OnViewSet. The cast throws if the base work item is not an
        /// IssueInvoiceWorkItem.
        /// </summary>
        private IssueInvoiceWorkItem invoiceWorkItem;
        /// <summary>
        /// Set by Commit on the calling thread and cleared in DoCommit's finally on the background
        /// task. A Commit made while it is true returns silently.
        /// </summary>
        private bool commitInProgress;
        /// <summary>
        /// Checked by each per-invoice commit action before it begins. Commit resets it to false,
        /// so a Stop only affects the run already in progress.
        /// </summary>
        private bool isCancelRequested;

        #endregion

        #region public methods

        public override void OnViewReady() {
            base.OnViewReady();
        }

        protected override void OnViewSet() {
            base.OnViewSet();
            invoiceWorkItem = (IssueInvoiceWorkItem)base.WorkItem;
        }

        public void LoadInvoices()
        {
            // This passes false before processing; DoDistribute passes true after distribution
            // completes.
            View.UpdateData(invoiceWorkItem.TargetInvoices, false);
        }

        private IList<MatterInvoiceAggregate> InvoiceMatters{
            get{
                return invoiceWorkItem.TargetInvoices;
            }
        }

        /// <summary>
        /// Kicks off invoice commit processing as a background thread, but synchronously kicks off the distribution processing in UI thread
        /// </summary>
        /// <param name="channels"></param>
        /// <param name="sequential">When TRUE, commits the invoices one at a time instead of in parallel.</param>
        public void Commit(IDictionary<IDistributor, IDistributorConfig> channels, bool sequential = false)
        {
            #region guard clause against a commit already in progress
            // Guards against a second overlapping commit on the same batch, such as from a double
            // click.
            if (this.commitInProgress)
            {
                return;
            }
            this.commitInProgress = true;
            this.isCancelRequested = false;
            #endregion

            View.OnProcessStarted();
            // The background task is the only producer and DoDistribute's consuming enumerable is
            // the consumer. Distribution of early invoices can therefore overlap with the commit
            // of later ones.
            var distributables = new BlockingCollection<IDistributableItem>();

            Task.Factory.StartNew(() =>{
                try{
                    // With no channels, distribute is false, so invoices are committed but never
                    // added. The consumer ends as soon as CompleteAdding runs.
                    DoCommit(channels.Count > 0, distributables, sequential);
                }finally {
                    // CompleteAdding sits in finally so that the consuming enumerable ends even if
                    // DoCommit throws. Otherwise DistributeItems would wait forever.
                    distributables.CompleteAdding();
                }
            });
            // This runs synchronously on the caller's thread so that DoDistribute captures that
            // thread's SynchronizationContext for the final view update.
            DoDistribute(channels, distributables);
        }

        /// <summary>
        /// Reprint invoices - for invoices that have ready to print or already finalized
        /// </summary>
        /// <param name="channels"></param>
        public void Reprint(IDictionary<IDistributor, IDistributorConfig> channels)
        {
            // With no channels, nothing is queued or distributed. Unlike Commit, Reprint neither
            // checks nor sets commitInProgress.
            if (channels.Count == 0) return;

            var distributables = new BlockingCollection<IDistributableItem>();
            Task.Factory.StartNew(() =>{
                try{
                    foreach (var invoiceMatter in this.TargetInvoices) {
                        try{
                            // PrepForDistribution rebuilds the report only for invoices whose
                            // status is Created. Others are added without changes.
                            PrepForDistribution(invoiceMatter);
                            distributables.Add(invoiceMatter);
                        } catch (Exception e){
                            // A failing invoice keeps its exception, is marked Failed on the UI
                            // context, and is never queued. The loop then continues with the next
                            // invoice.
                            invoiceMatter.Exceptions.Add(e);
                            base.SynchronizationContext.Send(
                                s => invoiceMatter.DistributionProcessStatus = DistributionProcessStatus.Failed
                                , null);
                        }
                    }
                } finally {
                    distributables.CompleteAdding();
                }
            });
            DoDistribute(channels, distributables);
        }

        #endregion

        #region instance methods

        private void DoCommit(bool distribute, BlockingCollection<IDistributableItem> distributables, bool sequential = false)
        {
            try{
                Action<MatterInvoiceAggregate> commit = invoiceMatter =>{
                    if (this.isCancelRequested)
                    {
                        return;
                    }
                    try{
                        // Exceptions from a previous attempt are cleared so that the list reflects
                        // only this run.
                        invoiceMatter.Exceptions.Clear();
                        PrepareInvoice(invoiceMatter, false);

                        #region determine if the invoice should be committed
                        // Only invoices whose creation failed or has not happened are committed.
                        // Already created invoices go straight to distribution prep, so a retry
                        // after a partial failure does not create duplicates.
                        if (invoiceMatter.InvoiceProcessStatus == InvoiceProcessStatusTypes.CreateFailed ||
                            invoiceMatter.InvoiceProcessStatus == InvoiceProcessStatusTypes.PendingCreation)
                        {
                            CommitInvoice(invoiceMatter);
                        }
                        #endregion

                        #region prepare invoice for distribution
                        if (distribute)
                        {
                            PrepForDistribution(invoiceMatter);

                            #region use the report for distribution
                            distributables.Add(invoiceMatter);
                            #endregion
                        }
                        #endregion

                    } catch (Exception e){
                        // Any exception here, including one from PrepForDistribution, marks the
                        // invoice CreateFailed. The next Commit will therefore call CommitInvoice
                        // for it again.
                        invoiceMatter.Exceptions.Add(e);
                        invoiceMatter.InvoiceProcessStatus = InvoiceProcessStatusTypes.CreateFailed;
                    }
                };
                // Sequential mode adds invoices in list order. With AsParallel().ForAll, both the
                // order and the threads are unspecified.
                if (sequential)
                    this.invoiceWorkItem.TargetInvoices.ForEach(commit);
                else
                    this.invoiceWorkItem.TargetInvoices.AsParallel().ForAll(commit);
            }finally {
                // This is cleared after every invoice has been processed, which is before Commit's
                // finally calls CompleteAdding.
                commitInProgress = false;
            }
        }

        private void DoDistribute(IDictionary<IDistributor, IDistributorConfig> channels, BlockingCollection<IDistributableItem> distributables)
        {
            SynchronizationContext sc = SynchronizationContext.Current;
            var callbacks = new DistributionCallbacks
            {
                OnProcessed = (item, result) =>{
                    // The cast relies on both producers adding only MatterInvoiceAggregate items.
                    var invoice = (MatterInvoiceAggregate)item;
                    #region update invoice status with distribution result
                    // A null result counts as a failure, and the status message is left unchanged.
                    if (result == null){
                        item.DistributionProcessStatus = DistributionProcessStatus.Failed;
                    }
                    else{
                        item.DistributionProcessStatus = result.Success ? DistributionProcessStatus.Succeeded : DistributionProcessStatus.Failed;
                        invoice.StatusMessage = result.Message;
                    }
                    #endregion

                    #region Dispose of the report

                    // Each report is released once its item has been distributed, so a later
                    // Commit or Reprint must regenerate it in PrepForDistribution.
                    if (invoice.Report is IDisposable) ((IDisposable)invoice.Report).Dispose();
                    invoice.Report = null;

                    #endregion

                }
            };
            //http://msdn.microsoft.com/en-us/library/hh228603(v=vs.110).aspx - BlockingCollection inherits all the IEnumerable stuff
            DistributionService.DistributeItems(distributables.GetConsumingEnumerable(), channels, callbacks).ContinueWith(t =>{
                // ContinueWith runs whether the distribution task succeeded or faulted. Either way
                // the view is refreshed and OnProcessComplete receives true.
                sc.Post(
                    d =>{
                        this.View.UpdateData(invoiceWorkItem.TargetInvoices, true);
                        View.OnProcessComplete(true);
                    }, null);
            });
        }

        private void PrepForDistribution(MatterInvoiceAggregate invoiceMatter)
        {
            if (invoiceMatter.InvoiceProcessStatus == InvoiceProcessStatusTypes.Created)
            {
                // Send blocks until the status change runs on the synchronization context. The
                // status change is therefore applied before the report work starts.
                base.SynchronizationContext.Send(
                    s => invoiceMatter.DistributionProcessStatus = DistributionProcessStatus.Processing
                    , null);
                //re-generate the report, just in case anything was updated
                ApplyTemplate(invoiceMatter, invoiceMatter.FinalizedInvoice, true);
                // The finalized data is bound and the document rendered before the item is queued,
                // so distributors receive a built report.
                invoiceMatter.Report.SetData(invoiceMatter.FinalizedInvoice);
                ((XtraReport)invoiceMatter.Report).CreateDocument();
                base.SynchronizationContext.Send(
                    s => invoiceMatter.DistributionProcessStatus = DistributionProcessStatus.PendingDistribution
                    , null);
            }
        }

        public void Stop()
        {
            // This only skips invoices whose commit action has not yet started. Commits already
            // running, and invoices already queued, still complete and are distributed.
            this.isCancelRequested = true;
        }

        #endregion

        #region properties
        /// <summary>
        /// This is supplied by CompositeUI dependency injection because of the ServiceDependency
        /// attribute.
        /// </summary>
        [ServiceDependency]
        public IDistributionService DistributionService { get; set; }

        #endregion

    }
}
