/*
 * Drives the adjust-invoice screen: it loads lookup lists and invoice templates when the view is
 * attached, prepares target invoices on a dedicated worker thread fed by a locked queue, and edits
 * line items on the prototype invoices (discounts, charges, fees, disbursements, office surcharge,
 * group discount, bulk total adjustment). The worker always takes tasks from the front of
 * prepQueue, and LoadInvoice inserts there, so a request for one invoice runs ahead of the bulk
 * tasks that PrepareInvoices appends. Worker results reach the view through
 * SynchronizationContext.Post. Commit validates line titles, splits or saves the invoices,
 * quick-files each one saved as issued and then terminates the work item.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.BusinessCore.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Security;
using IxmeVex.Infrastructure.Service;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Exceptions;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

using DevExpress.XtraReports.UI;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Presenter for IAdjustInvoiceView; invoiceWorkItem is only assigned in OnViewSet, so methods
    /// that read it need the view to be set first.
    /// </summary>
    public class AdjustInvoiceViewPresenter : BaseInvoicingPresenter<IAdjustInvoiceView>
    {
        #region Fields

        /// <summary>
        /// Monitor used to guard prepQueue and prepQueueStopping; the worker waits on it and
        /// producers pulse it.
        /// </summary>
        private readonly object prepQueueLock = new object();

        /// <summary>
        /// The presenter's WorkItem cast to IssueInvoiceWorkItem; it supplies TargetInvoices, the
        /// requested Action and the split parent id.
        /// </summary>
        private IssueInvoiceWorkItem invoiceWorkItem;

        /// <summary>
        /// Pending preparation tasks; index 0 is the next one the worker runs, and the list is read
        /// or changed only while prepQueueLock is held.
        /// </summary>
        private List<PreparationTask> prepQueue;

        /// <summary>
        /// Dedicated thread running RunPrepQueue for the presenter's lifetime.
        /// </summary>
        private Thread prepQueueThread;

        /// <summary>
        /// Set by Dispose under the lock; the worker checks it only while waiting on an empty
        /// queue, so tasks already queued still run before the thread returns.
        /// </summary>
        private bool prepQueueStopping;

        /// <summary>
        /// Makes Dispose idempotent: a second call returns before touching the lock or the base
        /// class.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Template choices offered to the view; the first entry is the default choice.
        /// </summary>
        private IList<ReportVariationInfo> templates;

        /// <summary>
        /// Tax code list passed to the view and to the tax calculators; it is loaded in OnViewSet,
        /// and the add-item methods reload it themselves when it is still null.
        /// </summary>
        private IList<TaxCodeDefinition> taxCodeDefinitions;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Starts the preparation thread straight away; it idles in RunPrepQueue until tasks are
        /// queued. A new Thread is a foreground thread by default, so Dispose must run for the
        /// process to be able to exit.
        /// </summary>
        public AdjustInvoiceViewPresenter()
        {
            this.prepQueue = new List<PreparationTask>();

            this.prepQueueThread = new Thread(RunPrepQueue);
            // Copies the creating thread's UI culture so culture-dependent text and formatting
            // produced during preparation matches the UI thread.
            this.prepQueueThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            this.prepQueueThread.Name = "InvoicePrepQueue";
            this.prepQueueThread.Start();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Signals the worker to stop and then disposes the base presenter; the worker is not
        /// joined, so it may finish any task it is running after this returns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            this.disposed = true;
            lock (this.prepQueueLock)
            {
                this.prepQueueStopping = true;
                // Wakes the worker if it is inside Monitor.Wait so it sees the stop flag at once
                // rather than after the wait times out.
                Monitor.PulseAll(this.prepQueueLock);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the lookup data for the view: it casts the work item, assembles the template
        /// list, loads debtor plans and tax codes, and hands everything to View.UpdateLookUp in a
        /// single call.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();

            invoiceWorkItem = (IssueInvoiceWorkItem)this.WorkItem;

            // Each configured template becomes an InvoiceReport variation keyed by its ContextID
            // string, so variations can later be matched as strings.
            templates = new List<ReportVariationInfo>(AccountingConfig.InvoiceTemplates.Select(tp =>
                    new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                        {
                            Name = tp.Name,
                            Variation = tp.ContextID.ToString(),
                            Description = tp.Description
                        }));

            // The built-in template is put first and uses Guid.Empty as its variation key.
            templates.Insert(0, new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                {
                    Name = "Built-in Template"
                    ,
                    Variation = Guid.Empty.ToString()
                });

            // When a default template is configured, its entry is matched on the variation string,
            // moved to index 0 and marked with a "(default)" suffix. For example, if the
            // configured template is the third entry, it moves to the front and the built-in
            // template drops to second place.
            if (AccountingConfig.DefaultInvoiceTemplate.HasValue)
            {
                var defTemplate = templates.FirstOrDefault(tp => tp.Variation == AccountingConfig.DefaultInvoiceTemplate.Value.ToString());
                templates.Remove(defTemplate);
                templates.Insert(0, defTemplate);
                defTemplate.Name += " (default)";
            }

            List<UIDebtorPlan> debtorPlans = AccountingService.FindDebtorPlans()
                    .Select(dp =>
                            new UIDebtorPlan(EntityTranslatorService.Translate<DebtorPlan>(dp)))
                    .ToList();
            taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            
            View.UpdateLookUp(EnumUtils.ToBindingList<InvoiceItemType, InvoiceItemTypeInfo>(),
                              EnumUtils.ToBindingList<InvoiceStatusType, InvoiceStatusTypeInfo>(), taxCodeDefinitions, templates, debtorPlans);
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Throws before anything is saved if any root line on a prototype invoice has a
        /// description of 4,000 characters or more. The row number in the message counts lines per
        /// WorkItemTypeName across all target invoices, so the third line of one type that fails
        /// gives "row 3" of that type.
        /// </summary>
        private void CommitValidation()
        {
            var activityCounts = new Dictionary<string, int>();
            foreach (var agg in this.invoiceWorkItem.TargetInvoices)
            {
                // Aggregates without a prototype invoice have nothing to validate and are skipped.
                if (agg.PrototypeInvoice != null)
                {
                    var items = agg.PrototypeInvoice.RootInvoiceItems.Select(ii => this.EntityTranslatorService.Translate<SaleLineItem>(ii)).ToArray();
                    if (items.Length > 0)
                    {
                        foreach (var item in items)
                        {
                            if (activityCounts.ContainsKey(item.WorkItemTypeName))
                            {
                                activityCounts[item.WorkItemTypeName]++;
                            }
                            else
                            {
                                activityCounts.Add(item.WorkItemTypeName, 1);
                            }

                            // The check is inclusive: a 3,999-character description passes and a
                            // 4,000-character one fails.
                            if (item.Description != null && item.Description.Length >= 4000)
                            {
                                throw new Exception($"Title on row {activityCounts[item.WorkItemTypeName]} of '{item.WorkItemTypeName}' is too long. Please ensure that it has less than 4,000 letters.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the listed actions do any work; for any other action, Commit only runs the
        /// validation. An exception from validation, splitting or saving skips Terminate, so the
        /// work item stays open.
        /// </summary>
        public void Commit()
        {
            CommitValidation();

            if (invoiceWorkItem.Action == InvoiceAction.Unspecified ||
                invoiceWorkItem.Action == InvoiceAction.BlankSingleIssue ||
                invoiceWorkItem.Action == InvoiceAction.IssueDisbursementOnlyInvoice ||
                invoiceWorkItem.Action == InvoiceAction.CompositeIssue ||
                invoiceWorkItem.Action == InvoiceAction.Edit)
            {
                // A split parent id routes every target invoice through SplitInvoice instead of
                // being saved one by one.
                if (invoiceWorkItem.SplitParentInvoiceId != null)
                {
                    this.SplitInvoice(invoiceWorkItem.SplitParentInvoiceId.Value, invoiceWorkItem.TargetInvoices);
                }
                else
                {
                    this.SaveInvoices();
                }
                invoiceWorkItem.Terminate();
            }
        }

        /// <summary>
        /// Renders the finalized invoice into its report so it can be quick-filed. The template is
        /// applied first, a missing matter summary is fetched, and CreateDocument builds the pages
        /// before the report is handed over. The title joins the matter and invoice display names
        /// with a hyphen, so "M1" and "INV5" give "M1-INV5".
        /// </summary>
        private DocumentQuickFileRequestEventArgs CreateDocumentQuickFileRequestEventArgs(MatterInvoiceAggregate invoice)
        {
            ApplyTemplate(invoice, invoice.FinalizedInvoice, true);
            
            // GetMatterAccountSummary is only called when the summary is still empty.
            if (invoice.FinalizedInvoice.MatterAccountSummary == null)
                invoice.FinalizedInvoice.MatterAccountSummary = GetMatterAccountSummary(invoice.FinalizedInvoice.MatterID);
            
            invoice.Report.SetData(invoice.FinalizedInvoice);
            ((XtraReport)invoice.Report).CreateDocument();

            return new DocumentQuickFileRequestEventArgs(new GenericDistributableItem()
                {
                    Distributable = invoice.Report,
                    DistributionArgs =
                        {
                            {DistributionItemArgKey.DistributableTitle, invoice.MatterDisplayName + "-" + invoice.InvoiceDisplayName},
                            {DistributionItemArgKey.MatterID, invoice.MatterAccountSummary.MatterID},
                            {DistributionItemArgKey.ClientID, invoice.MatterAccountSummary.ClientID},
                            {
                                DistributionItemArgKey.DistributableItemType,
                                "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.Invoice"
                            },
                            {DistributionItemArgKey.DistributableItemTypeName, "Invoice"}
                        }
                }, null);
        }

        /// <summary>
        /// Saves each target invoice in turn; one that is issued on saving is quick-filed. A failed
        /// save throws, so the commit leaves the work item open.
        /// </summary>
        private void SaveInvoices()
        {
            foreach (var invoice in invoiceWorkItem.TargetInvoices)
            {
                CommitInvoice(invoice);
                // Errors collected by CommitInvoice are rethrown together here, which stops the
                // loop so later invoices are not saved.
                if (invoice.Exceptions.Count > 0)
                    throw new AggregateException(invoice.Exceptions);
                // The quick-file event is published globally, and only for invoices whose
                // finalized status is Issued; drafts are saved without being filed.
                if (invoice.FinalizedInvoice != null && invoice.FinalizedInvoice.Status == (short)InvoiceStatusType.Issued)
                    WorkItem.EventTopics["DocumentQuickFileRequested"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<DocumentQuickFileRequestEventArgs>(CreateDocumentQuickFileRequestEventArgs(invoice)), null, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
        }

        /// <summary>
        /// Fetches the auto texts of the given type and wraps each one in a UIAutoText for the
        /// view.
        /// </summary>
        public IList<UIAutoText> GetAutoTexts(short type)
        {
            var autotextsInDb = AccountingService.FindAutoText(new AutoTextCriteria()
                {
                    Type = type,
                });

            return autotextsInDb.Select(at => new UIAutoText(at)).ToList() ?? new List<UIAutoText>();
        }

        /// <summary>
        /// Queues a non-reload preparation ahead of everything else already queued.
        /// </summary>
        public void LoadInvoice(MatterInvoiceAggregate aggregate)
        {
            this.LoadInvoice(aggregate, false);
        }

        /// <summary>
        /// Passes ExecuteAsync a load step, which fetches the matter summary only when the
        /// aggregate has none and stores it on the aggregate, and a step that refreshes the view's
        /// summary for that aggregate.
        /// </summary>
        public void LoadMatterSummary(MatterInvoiceAggregate aggregate)
        {
            SummarisedFormattedMatter summarisedMatter = null;

            this.ExecuteAsync(
                              es =>
                              {
                                  if (aggregate.MatterAccountSummary == null)
                                  {
                                      summarisedMatter = this.GetMatterSummary(aggregate.AccountingMatter);
                                      aggregate.MatterAccountSummary = summarisedMatter.MatterAccountSummary;
                                  }
                              },
                              es => { View.UpdateMatterSummary(aggregate); });
        }

        /// <summary>
        /// Puts a preparation task at the head of the queue and pulses the worker so that it starts
        /// on this invoice next.
        /// </summary>
        public void LoadInvoice(MatterInvoiceAggregate aggregate, bool reload)
        {
            lock (this.prepQueueLock)
            {
                var opTask = new PreparationTask(aggregate, reload);
                if (this.prepQueue.Contains(opTask))
                {
                    this.prepQueue.Remove(opTask);
                }
                // Inserting at index 0 lets a user-selected invoice jump ahead of tasks queued
                // earlier by PrepareInvoices.
                this.prepQueue.Insert(0, opTask);
                Monitor.PulseAll(this.prepQueueLock);
            }
        }

        /// <summary>
        /// Appends one non-reload task per target invoice, in order, behind anything already
        /// queued. No pulse is sent; the worker's 10 ms wait timeout still picks the tasks up.
        /// </summary>
        public void PrepareInvoices()
        {
            lock (prepQueueLock)
            {
                foreach (var inv in invoiceWorkItem.TargetInvoices)
                {
                    prepQueue.Add(new PreparationTask(inv, false));
                }
            }
        }

        public void PrepareInvoice(MatterInvoiceAggregate aggregate)
        {
            this.PrepareInvoice(aggregate, false);
        }

        /// <summary>
        /// Runs on the preparation thread. It does the base preparation, looks up the matter's
        /// group discount id, recalculates the group discount line and then posts the view update
        /// to the UI context. Any exception is shown in a message box naming the invoice and is not
        /// rethrown.
        /// </summary>
        public override void PrepareInvoice(MatterInvoiceAggregate aggregate, bool reload)
        {
            try
            {
                base.PrepareInvoice(aggregate, reload);

                aggregate.InvoiceGroupDiscountID = GetInvoiceGroupDiscountId(aggregate.AccountingMatter.MatterID);

                CheckGroupDiscount(aggregate);

                // Post marshals the view update onto the UI thread because this method runs on the
                // worker thread.
                SynchronizationContext.Post(s => View.UpdateInvoice(aggregate), null);
            }
            catch (Exception ex)
            {
                this.MessageBoxService.Show(
                    string.Format("Failed to prepare invoice {0}: {1}", aggregate.InvoiceDisplayName, ex.Message),
                    "Adjust Invoice", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Worker loop. It waits under the lock until a task is present, takes it from the front,
        /// and then prepares it outside the lock so that callers can keep queuing while preparation
        /// runs.
        /// </summary>
        private void RunPrepQueue()
        {
            while (true)
            {
                PreparationTask opTask = null;
                lock (this.prepQueueLock)
                {
                    while (this.prepQueue.Count == 0)
                    {
                        // The 10 ms timeout makes the loop re-check the queue and the stop flag
                        // even when no pulse arrives, which is what lets PrepareInvoices add tasks
                        // without pulsing.
                        Monitor.Wait(this.prepQueueLock, 10);
                        if (this.prepQueueStopping)
                            return;
                    }
                    opTask = this.prepQueue.First();

                    this.prepQueue.RemoveAt(0);
                }

                try
                {
                    if (opTask != null)
                    {
                        this.PrepareInvoice(opTask.MatterInvoice, opTask.Reload);
                    }
                }
                catch (AccountingException ae)
                {
                    // An accounting error is attached to the aggregate's MatterDisplayName
                    // property so the view can flag that invoice's row.
                    opTask.MatterInvoice.SetPropertyError("MatterDisplayName", ae.Message);
                }
                catch (Exception ex)
                {
                    // Other errors are logged and passed to the "Default Policy" handler; in both
                    // cases the loop continues with the next task.
                    Log.Error(ex);
                    ExceptionPolicy.HandleException(ex, "Default Policy");
                }
            }
        }

        /// <summary>
        /// Builds a fresh prototype invoice from the matter's current unbilled work. If the
        /// aggregate has no prototype, the new one is used as is. Otherwise its root items are
        /// merged into the existing prototype, inside BeginUpdate/EndUpdate, and the group discount
        /// is recalculated. The view update is posted to the UI context.
        /// </summary>
        public void AddUnbilledItems(MatterInvoiceAggregate aggregate)
        {
            var matter = aggregate.AccountingMatter;

            var prototypeInvoice = this.EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.MakePrototypeInvoice(matter.MatterID));

            if (aggregate.PrototypeInvoice == null)
            {
                aggregate.PrototypeInvoice = prototypeInvoice;
            }
            else
            {
                var invoice = aggregate.PrototypeInvoice;
                invoice.BeginUpdate();
                MergeItems(prototypeInvoice.RootInvoiceItems, invoice.RootInvoiceItems, invoice);
                invoice.EndUpdate();

                CheckGroupDiscount(aggregate);
            }

            SynchronizationContext.Post(state => View.UpdateInvoice(aggregate), null);
        }

        /// <summary>
        /// Same as AddUnbilledItems, except that only root items of type Fee from the new prototype
        /// are merged, and the view is updated directly instead of through Post.
        /// </summary>
        public void AddUnbilledFees(MatterInvoiceAggregate aggregate)
        {
            var matter = aggregate.AccountingMatter;

            var prototypeInvoice = this.EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.MakePrototypeInvoice(matter.MatterID));

            if (aggregate.PrototypeInvoice == null)
            {
                aggregate.PrototypeInvoice = prototypeInvoice;
            }
            else
            {
                var invoice = aggregate.PrototypeInvoice;
                invoice.BeginUpdate();
                MergeItems(prototypeInvoice.RootInvoiceItems.Where(item => item.ItemType == (short)InvoiceItemType.Fee).ToList(), invoice.RootInvoiceItems, invoice);
                invoice.EndUpdate();

                CheckGroupDiscount(aggregate);
            }

            View.UpdateInvoice(aggregate);
        }

        /// <summary>
        /// Merges source items into dest without duplicating lines that are already on destInv.
        /// Existing lines are the root items plus their direct children. A source group header
        /// merges into an existing header with the same BillingStageID. A non-header merges into an
        /// existing non-header with the same WorkItemEntryID and DisbursementID.
        /// </summary>
        private static void MergeItems(IList<FormattedInvoiceItem> source, IList<FormattedInvoiceItem> dest, FormattedInvoice destInv)
        {
            var existing = destInv.RootInvoiceItems.Union(destInv.RootInvoiceItems.SelectMany(ii => ii.InvoiceItems)).ToArray();
            foreach (var newItem in source)
            {
                var merger = existing.FirstOrDefault(
                    ei =>
                        {
                            // Header matching only pairs headers with headers, so a group header
                            // never merges into an ordinary line.
                            if (newItem.IsGroupHeader && ei.IsGroupHeader)
                            {
                                return ei.BillingStageID == newItem.BillingStageID;
                            }
                            return false;
                        }
                    );

                if (merger != null)
                {
                    // Only the children of a matched header are merged; the source header itself
                    // is dropped in favour of the existing one.
                    MergeItems(newItem.InvoiceItems, merger.InvoiceItems, destInv);
                    continue;
                }
                merger = existing.FirstOrDefault(
                    ei =>
                        {
                            if (!ei.IsGroupHeader)
                            {
                                // Both ids must be equal, so an item with both ids null matches
                                // the first existing non-header whose ids are also both null. For
                                // example, a new fee with WorkItemEntryID 42 and no disbursement
                                // is skipped when a line with entry 42 already exists.
                                return
                                    ei.WorkItemEntryID == newItem.WorkItemEntryID
                                        &&
                                        ei.DisbursementID == newItem.DisbursementID;
                            }
                            return false;
                        }
                    );


                // The children are detached before the item is added, then merged back one by one,
                // so any child already on the invoice is not added a second time.
                var orginalchildren = newItem.InvoiceItems.ToList();
                newItem.InvoiceItems.Clear();

                if (merger == null)
                {
                    dest.Add(newItem);
                    // The recursive call rebuilds `existing` from destInv, so it already includes
                    // newItem, which was just added.
                    MergeItems(orginalchildren, newItem.InvoiceItems, destInv);
                }
                else
                {
                    MergeItems(orginalchildren, merger.InvoiceItems, destInv);
                }
            }
        }

        /// <summary>
        /// Groups the selected lines via the invoice, refreshes the view's item list and returns
        /// the grouping level that the invoice reports.
        /// </summary>
        public int GroupInvoiceItems(FormattedInvoice invoice, IList<FormattedInvoiceItem> selectedInvoiceItems)
        {
            int newGroupingLevel = invoice.GroupInvoiceItems(selectedInvoiceItems);

            View.UpdateInvoiceItems(invoice.RootInvoiceItems);

            return newGroupingLevel;
        }

        public void UnGroupInvoiceItems(FormattedInvoice invoice, IList<FormattedInvoiceItem> selectedInvoiceItems)
        {
            invoice.UnGroupInvoiceItems(selectedInvoiceItems);

            View.UpdateInvoiceItems(invoice.RootInvoiceItems);
        }

        /// <summary>
        /// Adds a manual discount root line. When the invoice has child invoices, the line becomes
        /// a header with one discount per child, each also added to that child invoice through the
        /// recursive call. Otherwise, when root lines carry a source matter, the header gets one
        /// discount per matter. In both cases a sub-line starts at EditLineTotal 0, with
        /// AdjustedOriginalTotal set to the fee total it relates to.
        /// </summary>
        public FormattedInvoiceItem AddAdditionalDiscountItem(FormattedInvoice formattedInvoice)
        {
            var item = new FormattedInvoiceItem(formattedInvoice,
                    new InvoiceItem()
                        {
                            ReferenceDate = formattedInvoice.InvoiceDate,
                            ItemType = (short)InvoiceItemType.Discount,
                            Title = "Discount",
                            TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(),
                            PaymentStatus = (short)PaymentStatusType.Visible
                        }
                ) { IncludesTax = formattedInvoice.IncludesTax };

            formattedInvoice.RootInvoiceItems.Add(item);

            if (formattedInvoice.ChildInvoices != null && formattedInvoice.ChildInvoices.Count > 0)
            {
                item.IsGroupHeader = true;
                foreach (var civ in formattedInvoice.ChildInvoices)
                {
                    var civIitem = AddAdditionalDiscountItem(civ);
                    // The child's base is the sum of fee line totals on the parent whose
                    // SourceInvoiceID matches the child; for example, fees of 100 and 50 from
                    // child invoice 7 give 150.
                    civIitem.AdjustedOriginalTotal = formattedInvoice.InvoiceItems.Where(ii => ii.ItemType == (short)InvoiceItemType.Fee && ii.SourceInvoiceID == civ.InvoiceID).Sum(ii => ii.LineTotal);
                    civIitem.EditLineTotal = 0;
                    civIitem.SourceMatterID = civ.MatterID;
                    civIitem.SourceMatter = civ.Matter;
                    // An InvoiceID of 0 leaves the source invoice unset on the child's discount
                    // line.
                    if (civ.InvoiceID != 0)
                    {
                        civIitem.SourceInvoiceID = civ.InvoiceID;
                        civIitem.SourceInvoice = civ.Inner;
                    }
                    item.InvoiceItems.Add(civIitem);
                }
            }
            else if (formattedInvoice.RootInvoiceItems.Any(ii => ii.SourceMatter != null))
            {
                // Root lines are grouped by their SourceMatter object, and each group's fee line
                // totals become the base for that matter's discount line.
                var matterGroups = formattedInvoice.RootInvoiceItems.Where(ii => ii.SourceMatter != null).GroupBy(ii => ii.SourceMatter).ToArray();
                item.IsGroupHeader = true;
                foreach (var gp in matterGroups)
                {
                    var matterItem = new FormattedInvoiceItem(formattedInvoice,
                        new InvoiceItem()
                        {
                            ReferenceDate = formattedInvoice.InvoiceDate,
                            ItemType = (short)InvoiceItemType.Discount,
                            Title = "Discount",
                            TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(),
                            PaymentStatus = (short)PaymentStatusType.Visible
                        }
                    )
                    { IncludesTax = formattedInvoice.IncludesTax };
                    matterItem.AdjustedOriginalTotal = gp.Where(ii => ii.ItemType == (short)InvoiceItemType.Fee).Sum(ii => ii.LineTotal);
                    matterItem.EditLineTotal = 0;
                    matterItem.SourceMatterID = gp.Key.MatterID;
                    matterItem.SourceMatter = gp.Key;
                    item.InvoiceItems.Add(matterItem);
                }
            }

            return item;
        }

        /// <summary>
        /// Appends an "Additional Charge" root line of type Other, using the invoice's IncludesTax
        /// setting and the default taxable code (0 when none is configured).
        /// </summary>
        public FormattedInvoiceItem AddAdditionalChargeItem(FormattedInvoice formattedInvoice)
        {
            var items = formattedInvoice.RootInvoiceItems;

            var item = new FormattedInvoiceItem(formattedInvoice, new InvoiceItem())
            {
                ItemType = (short)InvoiceItemType.Other,
                Title = "Additional Charge",
                IncludesTax = formattedInvoice.IncludesTax,
                TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(),
            };

            items.Add(item);

            return item;
        }

        /// <summary>
        /// Appends a blank fee line of one unit, dated today and billed by the current user's
        /// employee.
        /// </summary>
        public FormattedInvoiceItem AddAdditionalProfessionalFee(FormattedInvoice formattedInvoice)
        {
            var items = formattedInvoice.RootInvoiceItems;

            var item = new FormattedInvoiceItem(formattedInvoice, new InvoiceItem())
            {
                ItemType = (short)InvoiceItemType.Fee,
                Title = string.Empty,
                IncludesTax = formattedInvoice.IncludesTax,
                TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(),
                Biller = new FormattedEmployee(BDIdentity.GetCurrent().Employee),
                Units = 1,
                ReferenceDate = DateTime.Today
            };

            items.Add(item);

            return item;
        }

        /// <summary>
        /// Appends a blank cost recovery line of one unit, dated today and billed by the current
        /// user's employee.
        /// </summary>
        public FormattedInvoiceItem AddAdditionalCostRecovery(FormattedInvoice formattedInvoice)
        {
            var items = formattedInvoice.RootInvoiceItems;

            var item = new FormattedInvoiceItem(formattedInvoice, new InvoiceItem())
            {
                ItemType = (short)InvoiceItemType.CostRecovery,
                Title = string.Empty,
                IncludesTax = formattedInvoice.IncludesTax,
                TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(),
                Biller = new FormattedEmployee(BDIdentity.GetCurrent().Employee),
                Units = 1,
                ReferenceDate = DateTime.Today
            };

            items.Add(item);

            return item;
        }

        /// <summary>
        /// Sums the line totals of fee lines in InvoiceItems, skipping group headers and any line
        /// summarised as "OfficeSurcharge". For example, fees of 600 and 400 under a header give
        /// 1,000.
        /// </summary>
        private decimal GetTotalGrossFeeAmount(FormattedInvoice formattedInvoice)
        {
            decimal grossFees = 0;
            foreach (var invoiceItem in formattedInvoice.InvoiceItems)
            {
                if (invoiceItem.ItemType == (short)InvoiceItemType.Fee && invoiceItem.Summary != "OfficeSurcharge" && !invoiceItem.IsGroupHeader)
                {
                    grossFees += invoiceItem.LineTotal;
                }
            }
            return grossFees;
        }

        /// <summary>
        /// Adds the office surcharge line. errorCode is 1 when there is no fee at root level, 2
        /// when a surcharge line is already there (both return null), and 0 on success. Unit price
        /// is gross fees times the configured percentage, so gross fees of 1,000 with a configured
        /// value of 0.04 give 40.
        /// </summary>
        public FormattedInvoiceItem AddOfficeSurcharge(FormattedInvoice formattedInvoice, out int errorCode)
        {
            FormattedInvoiceItem item = null;

            if (!formattedInvoice.RootInvoiceItems.Any(i => i.ItemType == (short)InvoiceItemType.Fee))
            {
                errorCode = 1;
                return item;
            }

            // The "OfficeSurcharge" summary is the marker that this check, UpdateOfficeSurcharge
            // and GetTotalGrossFeeAmount all use to find the line.
            if (formattedInvoice.RootInvoiceItems.Any(i => i.Summary == "OfficeSurcharge"))
            {
                errorCode = 2;
                return item;
            }

            var items = formattedInvoice.RootInvoiceItems;

            item = new FormattedInvoiceItem(formattedInvoice, new InvoiceItem())
            {
                ItemType = (short)InvoiceItemType.CostRecovery,
                Title = OfficeSurchargeConfig.OfficeSurchargeNarration ?? "Charge for telephone calls (local, STD and mobile), facsimile, printing, postage and photocopying (4 percent of gross fees)",
                IncludesTax = formattedInvoice.IncludesTax,
                TaxCode = OfficeSurchargeConfig.OfficeSurchargeTaxCode.GetValueOrDefault(),
                Biller = new FormattedEmployee(BDIdentity.GetCurrent().Employee),
                Units = 1,
                ReferenceDate = DateTime.Today,
                UnitPrice = (GetTotalGrossFeeAmount(formattedInvoice) * (decimal)OfficeSurchargeConfig.OfficeSurchargePercentage),
                Summary = "OfficeSurcharge"
            };

            items.Add(item);
            errorCode = 0;
            return item;
        }

        /// <summary>
        /// Recomputes the existing surcharge line from the current gross fees and configuration,
        /// resetting units to 1 and the date to today. Returns null, and changes nothing, when the
        /// invoice has no surcharge line.
        /// </summary>
        public FormattedInvoiceItem UpdateOfficeSurcharge(FormattedInvoice formattedInvoice)
        {
            var item = formattedInvoice.RootInvoiceItems.FirstOrDefault(i => i.Summary == "OfficeSurcharge");
            if (item != null)
            {
                item.Title = OfficeSurchargeConfig.OfficeSurchargeNarration ?? "Charge for telephone calls (local, STD and mobile), facsimile, printing, postage and photocopying (4 percent of gross fees)";
                item.IncludesTax = formattedInvoice.IncludesTax;
                item.TaxCode = OfficeSurchargeConfig.OfficeSurchargeTaxCode.GetValueOrDefault();
                item.Units = 1;
                item.ReferenceDate = DateTime.Today;
                item.UnitPrice = (GetTotalGrossFeeAmount(formattedInvoice) * (decimal)OfficeSurchargeConfig.OfficeSurchargePercentage);
                item.Summary = "OfficeSurcharge";
            }

            return item;
        }

        /// <summary>
        /// Turns a disbursement into an invoice line. Office expenses become cost recovery lines
        /// and everything else becomes a disbursement. The supplier name is taken from the
        /// disbursement's supplier, then from the set's supplier, then from the set's non-blank
        /// supplier name.
        /// </summary>
        public FormattedInvoiceItem AddAdditionalDisbursement(FormattedInvoice formattedInvoice, FormattedDisbursement disbursement)
        {
            var EntityName = EntityExpressions.EntityFullName();
            if (this.taxCodeDefinitions == null)
            {
                taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            }

            var TaxFunc = AccountingExpressions.Tax(taxCodeDefinitions, AccountingConfig.CalculateTaxOnTotal);
            // A tax-free property on the matter overrides the tax code: true picks the default
            // tax-free code and false the default taxable code. When the property is absent, the
            // disbursement's own codes decide.
            bool? matterTaxFreeProp = disbursement.Matter.GetMatterProperty(MatterPropertyID.MatterTaxFree)?.PropertyValue?.BooleanValue;
            long? taxCode = matterTaxFreeProp.HasValue ? (matterTaxFreeProp.Value ? AccountingConfig.DefaultTaxFreeCodeID : AccountingConfig.DefaultTaxableCodeID) : null;
            string supplierName = null;
            if (disbursement.Supplier != null)
            {
                supplierName = EntityName.Invoke(disbursement.Supplier.Entity.Inner);
            }
            else if (disbursement.DisbursementSet.Supplier != null)
            {
                supplierName = EntityName.Invoke(disbursement.DisbursementSet.Supplier.Entity);
            }
            else if (!string.IsNullOrWhiteSpace(disbursement.DisbursementSet.SupplierName))
            {
                supplierName = disbursement.DisbursementSet.SupplierName;
            }

            var item = new FormattedInvoiceItem(formattedInvoice,
                        new InvoiceItem()
                        {
                            Title = disbursement.Description,
                            SupplierName = supplierName,
                            UTBMSExpenseCode = disbursement.UTBMSExpenseCode,
                            ReferenceDate = disbursement.EntryDate,
                            ReferenceNumber = disbursement.ReferenceNumber,
                            Units = 1,
                            UnitPrice = disbursement.Amount,
                            ItemType = (short)((disbursement.DisbursementType == (short)DisbursementType.OfficeExpense) ? InvoiceItemType.CostRecovery : InvoiceItemType.Disbursement),
                            TaxCode = taxCode ?? (disbursement.BillingTaxCode == 1L
                                                                ? disbursement.TaxCode
                                                                : disbursement.BillingTaxCode),
                            Tax = disbursement.Tax.GetValueOrDefault(0),
                            DisbursementID = disbursement.DisbursementID
                        }) ;

            //do tax calc
            if ((disbursement.BillingTaxCode != 1L) &&
                (disbursement.TaxCode != disbursement.BillingTaxCode))
            {
                // Tax is recalculated from the line total only when the billing code is not 1 and
                // differs from the entry's tax code; otherwise the disbursement's recorded tax (0
                // if none) is kept.
                item.Inner.Tax = TaxFunc(item.Inner.TaxCode, item.Inner.LineTotal);
            }

            formattedInvoice.RootInvoiceItems.Add(item);

            return item;
        }

        /// <summary>
        /// Turns a work item entry into an invoice line. The new InvoiceItem is also added to the
        /// entry's InvoiceItems, and the group discount is recalculated when the invoice is the
        /// prototype of a target aggregate.
        /// </summary>
        public FormattedInvoiceItem AddAdditionalProfessionalFee(FormattedInvoice formattedInvoice, FormattedWorkItemEntry entry)
        {
            var EntityName = EntityExpressions.EntityFullName();
            if (this.taxCodeDefinitions == null)
            {
                taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            }
            var TaxFunc = AccountingExpressions.Tax(taxCodeDefinitions, AccountingConfig.CalculateTaxOnTotal);

            // Tax code order: the matter's tax-free property, then the entry's tax code, then 1.
            bool? matterTaxFreeProp = entry.Matter.GetMatterProperty(MatterPropertyID.MatterTaxFree)?.PropertyValue?.BooleanValue;
            long? taxCode = matterTaxFreeProp.HasValue ? (matterTaxFreeProp.Value ? AccountingConfig.DefaultTaxFreeCodeID : AccountingConfig.DefaultTaxableCodeID) : null;

            var item = new InvoiceItem()
                        {
                            ReferenceDate = entry.StartTime,
                            ReferenceNumber = $"{entry.EntryID}",
                            Title = entry.Title,
                            Units = entry.Units,
                            Summary = entry.Description,
                            FeeEarner = entry.Employee.Inner,
                            FeeEarnerID = entry.Employee.EmployeeID,
                            AccountID = entry.AccountID,
                            TaxCode = taxCode ?? entry.TaxCode ?? 1,
                            OriginalBillingAmount = entry.AdjustedTotal,
                            AdjustedTotal = entry.AdjustedTotal,
                            AdjustedUnits = entry.AdjustedUnits,
                            BillAsItemised = entry.BillAsItemised

                        }
                    ;

            if (entry.TaskType != null)
            {
                item.TaskTypeName = entry.TaskType.TaskTypeName;
                item.UTBMSActivityCode = entry.TaskType.UTBMSActivityCode;
                item.UTBMSTaskCode = entry.TaskType.UTBMSTaskCode;
                item.UTBMSExpenseCode = entry.TaskType.UTBMSExpenseCode;
            }
            // For a timed, non-itemised entry with both adjusted values present, the adjusted unit
            // price is the adjusted total divided by the adjusted units, e.g. 300 over 2 units
            // gives 150. Zero units leave it unset, and every other case takes the entry's
            // adjusted rate.
            if (entry.WorkItemTypeID == (short)WorkItemType.TimedFee && !entry.BillAsItemised && entry.AdjustedUnits != null && entry.AdjustedTotal != null)
            {
                if (item.AdjustedUnits != 0)
                {
                    item.AdjustedUnitPrice = entry.AdjustedTotal.Value / entry.AdjustedUnits.Value;
                }
            }
            else
            {
                item.AdjustedUnitPrice = entry.AdjustedRate;
            }

            // Timed fees derive the unit price from the total, e.g. 500 over 2 units gives 250.
            // Itemised fees and cost recovery take the entry rate. Other entry types leave
            // ItemType unset.
            if (entry.WorkItemTypeID == (short)WorkItemType.TimedFee)
            {
                item.ItemType = (short)InvoiceItemType.Fee;
                if (item.Units != 0)
                {
                    item.UnitPrice = entry.Total.GetValueOrDefault() / item.Units.GetValueOrDefault(1);
                }
                item.Tax = entry.Tax.GetValueOrDefault();
            }
            else if (entry.WorkItemTypeID == (short)WorkItemType.ItemisedFee)
            {
                item.ItemType = (short)InvoiceItemType.Fee;
                item.UnitPrice = entry.Rate.Value;
                item.Tax = entry.Tax.GetValueOrDefault();
            }
            else if (entry.WorkItemTypeID == (short)WorkItemType.CostRecovery)
            {
                    item.ItemType = (short)InvoiceItemType.CostRecovery;
                    item.UnitPrice = entry.Rate.Value;
                    item.Tax = entry.Tax.GetValueOrDefault();
            }
            item.WorkItemEntryID = entry.EntryID;
            item.BillingStageID = entry.BillingStageID;
            entry.InvoiceItems.Add(item);

            var formattedInvoiceItem = new FormattedInvoiceItem(formattedInvoice, item);
            formattedInvoice.RootInvoiceItems.Add(formattedInvoiceItem);

            // Add Group Discount if Matter has a matching Group Discount
            var aggregate = invoiceWorkItem.TargetInvoices.Where(a => a.PrototypeInvoice == formattedInvoice).FirstOrDefault();
            if (aggregate != null)
            {
                CheckGroupDiscount(aggregate);
            }

            return formattedInvoiceItem;
        }

        /// <summary>
        /// Keeps a single system discount line in line with the matter's group discount. It does
        /// nothing without a discount id. A zero result removes the line, and otherwise the first
        /// existing system discount is updated or a new one is added. Only root fee lines that are
        /// not group headers count.
        /// </summary>
        private void CheckGroupDiscount(MatterInvoiceAggregate matterInvoice)
        {
            if (matterInvoice.InvoiceGroupDiscountID == null) return;

            var discountAmount = CalculateInvoiceGroupDiscount(matterInvoice.InvoiceGroupDiscountID,
                                matterInvoice.PrototypeInvoice.RootInvoiceItems
                                    .Where(a => a.ItemType == (short)InvoiceItemType.Fee && a.IsGroupHeader == false)
                                    .ToList());
            if (discountAmount == decimal.Zero)
            {
                RemoveGroupDiscountItem(matterInvoice.PrototypeInvoice.RootInvoiceItems);
            }
            else if (matterInvoice.PrototypeInvoice.RootInvoiceItems.Where(a => a.ItemType == (short)InvoiceItemType.Discount && a.IsSystem).Any())
            {
                UpdateGroupDiscountItem(matterInvoice.PrototypeInvoice, discountAmount);
            }
            else
            {
                AddGroupDiscountItem(matterInvoice.PrototypeInvoice, discountAmount);
            }
        }

        /// <summary>
        /// Looks up the aggregate whose prototype is this invoice; invoices that are not a target's
        /// prototype are ignored.
        /// </summary>
        public void CheckForGroupDiscount(FormattedInvoice invoice)
        {
            var aggregate = invoiceWorkItem.TargetInvoices.Where(a => a.PrototypeInvoice == invoice).FirstOrDefault();
            if (aggregate == null) return;

            CheckGroupDiscount(aggregate);
        }

        /// <summary>
        /// The system line carries the discount as AdjustedTotal and is flagged IsSystem so later
        /// recalculations can find it again.
        /// </summary>
        private void AddGroupDiscountItem(FormattedInvoice formattedInvoice, decimal discountAmount)
        {
            var item = new FormattedInvoiceItem(formattedInvoice,
                    new InvoiceItem()
                    {
                        ReferenceDate = formattedInvoice.InvoiceDate,
                        ItemType = (short)InvoiceItemType.Discount,
                        Title = "Group Discount",
                        TaxCode = AccountingConfig.DefaultTaxableCodeID.GetValueOrDefault(),
                        AdjustedTotal = discountAmount,
                        IsSystem = true,
                        PaymentStatus = (short)PaymentStatusType.Visible
                    }
                ) { IncludesTax = formattedInvoice.IncludesTax };

            formattedInvoice.RootInvoiceItems.Add(item);
        }

        /// <summary>
        /// Updates only the first system discount line found.
        /// </summary>
        private void UpdateGroupDiscountItem(FormattedInvoice formattedInvoice, decimal discountAmount)
        {
            foreach (FormattedInvoiceItem item in formattedInvoice.RootInvoiceItems)
            {
                if (item.ItemType == (short)InvoiceItemType.Discount && item.IsSystem)
                {
                    item.AdjustedTotal = discountAmount;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes only the first system discount line found; the list is not modified while it is
        /// being enumerated.
        /// </summary>
        private void RemoveGroupDiscountItem(InvoiceItemBindingList formattedInvoiceItems)
        {
            FormattedInvoiceItem existingItem = null;

            foreach (FormattedInvoiceItem item in formattedInvoiceItems)
            {
                if (item.ItemType == (short)InvoiceItemType.Discount && item.IsSystem)
                {
                    existingItem = item;
                    break;
                }
            }

            if (existingItem != null)
            {
                formattedInvoiceItems.Remove(existingItem);
            }
        }

        /// <summary>
        /// Returns 0 without calling the service when there are no fees. It also returns 0, after
        /// warning the user, when the id does not match exactly one discount or that discount is
        /// deleted. Otherwise each fee contributes minus its tax-inclusive total times the
        /// percentage, so fees of 100 and 200 at 10 percent give -30.
        /// </summary>
        private decimal CalculateInvoiceGroupDiscount(long? invoiceGroupDiscountID, List<FormattedInvoiceItem> professionalFees)
        {
            decimal discountAmount = 0;

            if (professionalFees.Count == 0) return discountAmount;

            IList<Discount> discounts = AccountingService.FindDiscounts(
                        new LANBEREX.WebService.ServiceContracts.DataTypes.DiscountSearchCriteria()
                        {
                            DiscountID = invoiceGroupDiscountID
                        });

            var caption = "Applying Group Discount";
            if (discounts.Count != 1)
            {
                ShowMessageDialog($"Group Discount not found for Discount id of '{invoiceGroupDiscountID}'", caption, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                return discountAmount;
            }

            var discount = discounts[0];
            if (discount.IsDeleted)
            {
                ShowMessageDialog($"Group Discount '{discount.DiscountDescription}' has been deleted", caption, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                return discountAmount;
            }

            foreach (FormattedInvoiceItem item in professionalFees)
            {
                discountAmount += (item.LineTotalIncTax * discount.DiscountPercent / 100) * -1;
            }

            return discountAmount;
        }

        /// <summary>
        /// Only warns the user; it does not stop the selected system discount lines from being
        /// changed.
        /// </summary>
        public void CheckForGroupDiscountItem(List<FormattedInvoiceItem> selectedItems)
        {
            if (selectedItems.Where(a => a.ItemType == (short)InvoiceItemType.Discount && a.IsSystem).Any())
            {
                ShowMessageDialog($"This matter is attached to a defined discount rate and the discount line would be recreated automatically. To manually remove or adjust the discount, first remove the discount rate from this matter.", "Adjust Items", MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Returns null when the matter is not found; otherwise returns the matter's DiscountID,
        /// which may itself be null.
        /// </summary>
        private long? GetInvoiceGroupDiscountId(long matterID)
        {
            long? invoiceGroupDiscountID = null;
            var matter = AccountingService.GetAccountingMatter(matterID);
            if (matter == null) return invoiceGroupDiscountID;

            return matter.DiscountID;
        }

        /// <summary>
        /// Removes the selected lines from the invoice's InvoiceItems by their inner item.
        /// </summary>
        public void BillItemsLater(FormattedInvoice invoice, FormattedInvoiceItem[] items)
        {
            foreach (var item in items)
            {
                invoice.InvoiceItems.Remove(item.Inner);
            }
        }

        /// <summary>
        /// Adjusts the fee lines, optionally limited to one biller, inside BeginUpdate/EndUpdate;
        /// the finally block ends the update even on the early return. It returns the ratio or
        /// amount actually applied, or 0 when there are no fees or no positive limit.
        /// </summary>
        public decimal AdjustTotal(FormattedInvoice invoice, AdjustmentInstruction instruction)
        {
            decimal retval = 0;

            invoice.BeginUpdate();
            try
            {
                var empId = instruction.EmployeeID;
                var items = invoice.RootInvoiceItems;
                var professionalFees =
                    items.Where(item => item.ItemType == (short)InvoiceItemType.Fee
                                        &&
                                        ((empId.HasValue == false)
                                         ||
                                         (item.Biller != null
                                          && (item.Biller.EmployeeID) == empId)))
                        .ToArray();
                if (professionalFees.Length == 0)
                {
                    MessageBoxService.Show("There are no fee entries to adjust. You must have at least 1 professional fee entry", "Adjust Invoice Items", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return retval;
                }

                // By-employee mode rewrites fee amounts. The target is the fees' original total
                // times the ratio, or a fixed amount, which wins when both are set.
                // MathEx.Allocate produces one amount per group of lines that share a source
                // invoice and source matter.
                if (instruction.AdjustByEmployee)
                {
                    decimal amountSum = 0;
                    if (instruction.AdjustByRatio.HasValue)
                    {
                        amountSum = professionalFees.Sum(ii => ii.OriginalLineTotal)*instruction.AdjustByRatio.Value;
                        retval = instruction.AdjustByRatio.Value;
                    }
                    if (instruction.AdjustToAmount.HasValue)
                    {
                        amountSum = retval = instruction.AdjustToAmount.Value;
                    }
                    var groupings =
                            professionalFees.GroupBy(
                                                     ii =>
                                                     Tuple.Create(ii.SourceInvoiceID,
                                                                  ii.SourceMatterID)).ToArray();
                    var groupAllocs = MathEx.Allocate(amountSum, groupings.Select(gp => gp.Sum(i=> i.OriginalLineTotal)).ToArray(), 2);
                    // Zip pairs each allocation with its group in order. Zip is lazy, so the
                    // trailing ToArray is what actually runs the assignments.
                    groupAllocs.Zip(groupings.Select(x => x.ToArray()), (groupAlloc, iis) =>
                        {
                            var totalOrigAmount = iis.Sum(fi => fi.OriginalLineTotal);
                            bool split = iis.All(ii=> ii.OriginalLineTotal == 0);
                            for (var i = 0; i < iis.Length; i++ )
                            {
                                // Each line takes its share of the group amount in proportion to
                                // its original total; when the whole group is zero, it is split
                                // evenly. For example, 90 over originals of 100 and 200 gives 30
                                // and 60, and 90 over three zero lines gives 30 each.
                                iis[i].EditLineTotal = ((split ? 1 : iis[i].OriginalLineTotal) / (split ? iis.Length : totalOrigAmount)) * groupAlloc;
                            }
                            return true;
                        }).ToArray();
                    // The new tax code is applied to every root fee line, not only to the fees
                    // filtered by employee.
                    if (instruction.AdjustToTaxCode.HasValue)
                    {
                        foreach (var ii in items.Where(ii => ii.ItemType == (short)InvoiceItemType.Fee))
                        {
                            ii.TaxCode = instruction.AdjustToTaxCode.Value;
                        }
                    }
                }
                else
                {
                    // Limit mode defers whole fee lines instead of changing amounts. The limit is
                    // the original invoice total times the ratio, or the target amount. A limit of
                    // zero or less leaves everything as it is.
                    decimal limit = 0;
                    if (instruction.AdjustByRatio.HasValue)
                    {
                        limit = instruction.OriginalTotal*instruction.AdjustByRatio.Value;
                    }
                    else if (instruction.AdjustToAmount.HasValue)
                    {
                        limit = instruction.AdjustToAmount.Value;
                    }
                    if (limit > 0)
                    {
                        var feesOut = new List<FormattedInvoiceItem>();

                        decimal feeSum = 0;
                        // Fees are taken oldest first, and each one whose running total passes the
                        // limit is deferred. For example, with fees of 100, 200 and 300 and a
                        // limit of 250, the running totals are 100, 300 and 600, so the last two
                        // are deferred.
                        foreach (
                            var item in
                                professionalFees.OrderBy(
                                                         i =>
                                                         i.ReferenceDate.GetValueOrDefault()))
                        {
                            feeSum += item.OriginalLineTotal;
                            if (feeSum > limit)
                            {
                                feesOut.Add(item);
                            }
                        }
                        if (feesOut.Count > 0)
                        {
                            View.BillItemsLater(feesOut.ToArray());
                        }
                        // The return value is what stays on the invoice: as a ratio of the
                        // original total, or as an amount. In the example above, 100 remains.
                        var remainingTotal = professionalFees.Sum(item => item.OriginalLineTotal) -
                                             feesOut.Sum(item => item.OriginalLineTotal);
                        if (instruction.AdjustByRatio.HasValue)
                        {
                            retval = remainingTotal / instruction.OriginalTotal;
                        }
                        else if (instruction.AdjustToAmount.HasValue)
                        {
                            retval = remainingTotal;
                        }
                    }
                }
            }
            finally
            {
                invoice.EndUpdate();
            }
            return retval;
        }

        #endregion

        /// <summary>
        /// Queue entry pairing an invoice aggregate with the reload flag passed to PrepareInvoice.
        /// </summary>
        private sealed class PreparationTask
        {
            #region Constructors and Destructors

            public PreparationTask(MatterInvoiceAggregate matterInvoice, bool reload)
            {
                this.MatterInvoice = matterInvoice;
                this.Reload = reload;
            }

            #endregion

            #region Properties

            public MatterInvoiceAggregate MatterInvoice { get; set; }

            public bool Reload { get; set; }

            #endregion
        }
    }
}
