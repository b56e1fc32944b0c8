/*
 * Builds, saves and previews invoices for matters held in MatterInvoiceAggregate objects that the
 * issue-invoice work item shares through WorkItem.State. PrepareInvoice fills an aggregate with
 * either a reloaded finalized invoice or a fresh prototype from AccountingService, then makes sure
 * a ReportContext exists. CommitInvoice and SplitInvoice clone the prototype into service types,
 * save it, and hand the new invoice ID to GetFinalisedInvoice. GetFinalisedInvoice reloads the
 * saved invoice, rewrites the report state, attaches ledger entries and raises global events.
 * ApplyTemplate rebuilds the report context and creates the invoice report, so a context and a
 * prototype must exist before any commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    #region Invoicing Base Presenter/View

    /// <summary>
    /// IssueInvoice Screen Base Presenter
    /// </summary>
    /// <typeparam name="TView"></typeparam>
    public abstract class BaseInvoicingPresenter<TView> : BaseAccountingPresenter<TView>
    {
        #region Properties //Getters/Setters States

        /// <summary>
        /// Gets the list of selected matters.
        /// </summary>
        /// <value>The selected matters.</value>
        public IList<SummarisedFormattedMatter> SelectedMatters
        {
            // The list is read from the work item's shared state on every call, so presenters
            // under the same work item see the same instance; a value of another type under this
            // key makes the cast throw.
            get { return (IList<SummarisedFormattedMatter>)WorkItem.State["IssueInvoiceWorkItem.SelectedMatters"]; }
        }

        /// <summary>
        /// Gets the target invoices.
        /// </summary>
        /// <value>The target invoices.</value>
        public IList<MatterInvoiceAggregate> TargetInvoices
        {
            // Same pattern as SelectedMatters, but keyed on the invoiced-matters entry, which
            // holds one aggregate per invoice being prepared.
            get { return (IList<MatterInvoiceAggregate>)WorkItem.State["IssueInvoiceWorkItem.InvoicedMatters"]; }
        }

        #endregion Properties //Getters/Setters States

        #region Methods

        /// <summary>
        /// Prepares the invoice for the specified matter.
        /// </summary>
        public virtual void PrepareInvoice(MatterInvoiceAggregate aggregate, bool reload)
        {
            // Captured before any reload, so the prototype branch below uses the matter the
            // aggregate held on entry.
            FormattedMatter invoicedMatter = aggregate.AccountingMatter;

            if (aggregate.FinalizedInvoice != null)
            {
                // A finalized invoice is fetched again only when asked or when it has not yet been
                // fully loaded; otherwise the cached objects stay as they are.
                if ((reload) || (!aggregate.IsFullInvoiceLoaded))
                {
                    // The flag is set before the service call, so if the fetch or translation
                    // throws, a later call without reload will not try again.
                    aggregate.IsFullInvoiceLoaded = true;
                    long invoiceId = aggregate.FinalizedInvoice.InvoiceID;
                    LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceAggregate invoice = AccountingService.GetInvoiceByID(invoiceId);

                    // If the finalized invoice has different invoice date or due date then update it
                    // Occurs when we preview issue an invoice with modified date
                    if (aggregate.InvoiceDate != null)
                    {
                        // Dates and template chosen in the preview are pushed onto the service
                        // object before translation, so both translated copies below carry them.
                        invoice.Invoice.InvoiceDate = aggregate.InvoiceDate.Value;
                    }
                    if (aggregate.DueDate != null)
                    {
                        invoice.Invoice.DueDate = aggregate.DueDate;
                    }
                    if (aggregate.InvoiceTemplateID != Guid.Empty)
                    {
                        invoice.Invoice.TemplateID = aggregate.InvoiceTemplateID;
                    }

                    // Can't use base.Map the child entity list in InvoiceAggregate, so translate it manually
                    FormattedInvoice resultClone = null;
                    // Send runs the delegate synchronously on the captured context, so resultClone
                    // is assigned before the next line reads it.
                    SynchronizationContext.Send(s =>
                    {
                        resultClone = EntityTranslatorService.Translate<FormattedInvoice>(invoice);
                    }, null);
                    aggregate.AccountingMatter = resultClone.Matter;
                    aggregate.PrototypeInvoice = resultClone;
                    // The template ID is read back from the translated invoice; a null template ID
                    // becomes Guid.Empty, which later makes the overrides here and below skip it.
                    aggregate.InvoiceTemplateID = aggregate.PrototypeInvoice.TemplateID ?? Guid.Empty;
                    // A second translation of the same service object is made for FinalizedInvoice
                    // instead of reusing resultClone as the prototype.
                    SynchronizationContext.Send(s =>
                    {
                        aggregate.FinalizedInvoice = EntityTranslatorService.Translate<FormattedInvoice>(invoice);
                    }, null);
                }
            }
            else if (reload || aggregate.PrototypeInvoice == null)
            {
                InvoiceAggregate prototypeInvoice;
                IList<long> compositeMatterIDs = aggregate.GetCompositeMatterIDs();
                // Composite invoices go through a separate service call that takes only the
                // billing period; the blank and disbursement-only flags are passed only to the
                // single-matter call.
                if (compositeMatterIDs.Count > 0)
                {
                    prototypeInvoice = AccountingService.MakePrototypeCompositeInvoice(invoicedMatter.MatterID, compositeMatterIDs,
                        new PrototypeInvoiceCriteria
                        {
                            BillingPeriodStart = aggregate.BillingPeriodStart,
                            BillingPeriodEnd = aggregate.BillingPeriodEnd
                        });
                }
                else
                {
                    prototypeInvoice = AccountingService.MakePrototypeInvoice(invoicedMatter.MatterID,
                        new PrototypeInvoiceCriteria
                        {
                            BillingPeriodStart = aggregate.BillingPeriodStart,
                            BillingPeriodEnd = aggregate.BillingPeriodEnd,
                            CreateBlankInvoice = aggregate.CreateBlankInvoice,
                            CreateDisbursementOnlyInvoice = aggregate.CreateDisbursementOnlyInvoice
                        }, null, false);
                }

                FormattedInvoice resultClone = null;
                SynchronizationContext.Send(s =>
                {
                    resultClone = EntityTranslatorService.Translate<FormattedInvoice>(prototypeInvoice);
                }, null);

                // Here the overrides are applied after translation, to the client-side copy,
                // because the prototype has not been saved.
                if (aggregate.InvoiceDate != null)
                {
                    resultClone.InvoiceDate = aggregate.InvoiceDate.Value;
                }
                if (aggregate.DueDate != null)
                {
                    resultClone.DueDate = aggregate.DueDate;
                }
                if (aggregate.InvoiceTemplateID != Guid.Empty)
                {
                    resultClone.TemplateID = aggregate.InvoiceTemplateID;
                }

                aggregate.PrototypeInvoice = resultClone;
            }

            // A context is created only when none exists; a reload does not replace an existing
            // one, which ApplyTemplate does when it rebuilds.
            EnsureReportContext(aggregate);
        }

        /// <summary>
        /// Creates a report context keyed on the template ID string and seeds it with the division,
        /// the prototype and payment data built from the prototype; needs AccountingMatter and
        /// PrototypeInvoice set.
        /// </summary>
        private static void EnsureReportContext(MatterInvoiceAggregate aggregate)
        {
            if (aggregate.ReportContext == null)
            {
                ReportContext reportContext = new ReportContext(aggregate.InvoiceTemplateID.ToString());
                reportContext.State["DivisionID"] = aggregate.AccountingMatter.DivisionID;
                reportContext.State["Invoice"] = aggregate.PrototypeInvoice;
                reportContext.State["PaymentSignatureReportData"] = new PaymentSignatureReportData(aggregate.PrototypeInvoice);

                aggregate.ReportContext = reportContext;
            }
        }

        /// <summary>
        /// Commits the invoice.
        /// </summary>
        /// <param name="invoiceMatter">The selected/prototyped matter.</param>
        protected void CommitInvoice(MatterInvoiceAggregate invoiceMatter)
        {
            // Cleared first so the list holds only failures from this attempt.
            invoiceMatter.Exceptions.Clear();

            // GetFinalisedInvoice needs ReportContext to be set, so PrepareInvoice or
            // ApplyTemplate must have run on this aggregate first.
            try
            {
                Invoice newInvoice;
                SaleLineItem[] invoiceItems;
                PrepPrototypeForSave(invoiceMatter, out newInvoice, out invoiceItems);

                SaveInvoiceResult result = AccountingService.SaveInvoice(newInvoice, invoiceItems);
                GetFinalisedInvoice(invoiceMatter, result.InvoiceID, result.LedgerEntries);
            }
            catch (Exception e)
            {
                // Any failure in preparing, saving or finalising lands here; this includes ledger
                // lookups that run after the status has already been set to Created, which then
                // becomes CreateFailed.
                invoiceMatter.Exceptions.Add(e);
                invoiceMatter.InvoiceProcessStatus = InvoiceProcessStatusTypes.CreateFailed;
            }
        }

        /// <summary>
        /// Saves several split invoices under one parent in a single service call, then finalises
        /// each split; unlike CommitInvoice, errors are not caught here.
        /// </summary>
        protected void SplitInvoice(long parentInvoiceId, IList<MatterInvoiceAggregate> splits)
        {
            // ToList forces the Select to run before the service call, so every split is cloned
            // and given a report context first.
            var resultsFromWcfCall = AccountingService.SaveSplitInvoices(parentInvoiceId, splits.Select(s =>
            {
                Invoice newInvoice;
                SaleLineItem[] invoiceItems;
                PrepPrototypeForSave(s, out newInvoice, out invoiceItems);
                EnsureReportContext(s);

                return new InvoiceUpdate { Invoice = newInvoice, LineItems = invoiceItems };

            }).ToList());

            // Results are paired with splits by position; Zip stops at the shorter sequence, so a
            // split without a matching result is not finalised, and ledger entries are not passed
            // for splits.
            var mergedResults = splits.Zip(resultsFromWcfCall, (s, r) =>
            {
                GetFinalisedInvoice(s, r.InvoiceID, null);
                return s;
            });
            // Zip is lazy, so walking the sequence here is what actually runs GetFinalisedInvoice
            // for each split; the empty body adds nothing else.
            mergedResults.ForEach(s =>
            {
            });
        }


        /// <summary>
        /// Produces service-ready copies of the prototype: the header is cloned, so date changes
        /// below leave PrototypeInvoice untouched, and line items come from the root items only.
        /// </summary>
        private void PrepPrototypeForSave(MatterInvoiceAggregate invoiceMatter, out Invoice newInvoice, out SaleLineItem[] invoiceItems)
        {
            newInvoice = invoiceMatter.PrototypeInvoice.Inner.Clone<Invoice>();
            invoiceItems = invoiceMatter.PrototypeInvoice.RootInvoiceItems.Select(ii =>
                EntityTranslatorService.Translate<SaleLineItem>(ii)).ToArray();

            // The aggregate's template ID wins over whatever the prototype carries.
            newInvoice.TemplateID = invoiceMatter.InvoiceTemplateID;

            // Override time component of dates for invoice
            newInvoice.InvoiceDate = DateUtils.UpdateTimeComponent(newInvoice.InvoiceDate);
            if (newInvoice.DueDate.HasValue)
            {
                newInvoice.DueDate = DateUtils.UpdateTimeComponent(newInvoice.DueDate.Value);
            }
            if (newInvoice.DisplayDate.HasValue)
            {
                newInvoice.DisplayDate = DateUtils.UpdateTimeComponent(newInvoice.DisplayDate.Value);
            }

            // When not editing in place, the original invoice date becomes CancelDate and the new
            // invoice is moved to the next quanta; for an invoice dated D, CancelDate is D and
            // InvoiceDate is NextQuanta(D).
            if (!invoiceMatter.InPlaceEdit)
            {
                newInvoice.CancelDate = newInvoice.InvoiceDate;
                newInvoice.InvoiceDate = DateUtils.NextQuanta(newInvoice.InvoiceDate);
            }
        }

        /// <summary>
        /// Get finalised invoice of supplied matter and invoice id
        /// </summary>
        /// <param name="invoiceMatter"></param>
        /// <param name="invoiceId"></param>
        private void GetFinalisedInvoice(MatterInvoiceAggregate invoiceMatter, long invoiceId, List<LedgerEntry> ledgerEntries)
        {
            // The invoice is reloaded by ID so the finalized copy reflects what the service
            // stored, including its assigned number.
            InvoiceAggregate result = AccountingService.GetInvoiceByID(invoiceId);
            FormattedInvoice finalisedInvoice =
                EntityTranslatorService.Translate<FormattedInvoice>(result);

            // Only the assignment runs through Send, on the captured context; translation happens
            // on the calling thread.
            SynchronizationContext.Send(s =>
            {
                invoiceMatter.FinalizedInvoice = finalisedInvoice;
            }, null);

            // These keys overwrite the prototype values placed by EnsureReportContext or
            // ApplyTemplate, so the report now shows the saved invoice.
            invoiceMatter.ReportContext.State["InvoiceID"] = result.Invoice.InvoiceID;
            invoiceMatter.ReportContext.State["Invoice"] = finalisedInvoice;
            invoiceMatter.ReportContext.State["DivisionID"] = result.Matter.Matter.DivisionID;

            // Missing summary or balance values become zero. With no due date, the due date is the
            // issue date plus AccountingConfig.InvoiceDueInDays, so with 14 days an invoice issued
            // on day 1 shows day 15.
            invoiceMatter.ReportContext.State["PaymentSignatureReportData"] = new PaymentSignatureReportData
            {
                RetainedAmount = invoiceMatter.FinalizedInvoice.RetainedAmount,
                DebtorBalance = invoiceMatter.FinalizedInvoice.MatterAccountSummary == null ? decimal.Zero : invoiceMatter.FinalizedInvoice.MatterAccountSummary.DebtorBalance ?? decimal.Zero,
                TrustBalance = invoiceMatter.FinalizedInvoice.MatterAccountSummary == null ? decimal.Zero : invoiceMatter.FinalizedInvoice.MatterAccountSummary.TrustBalance ?? decimal.Zero,
                UnprotectedTrustBalance = invoiceMatter.FinalizedInvoice.MatterAccountSummary == null ? decimal.Zero : invoiceMatter.FinalizedInvoice.MatterAccountSummary.UnprotectedTrustBalance ?? decimal.Zero,
                ProtectedTrustAmount = invoiceMatter.FinalizedInvoice.MatterAccountSummary == null ? decimal.Zero : invoiceMatter.FinalizedInvoice.MatterAccountSummary.ProtectedTrustAmount ?? decimal.Zero,
                ClearedTrustBalance = invoiceMatter.FinalizedInvoice.MatterAccountSummary == null ? decimal.Zero : invoiceMatter.FinalizedInvoice.MatterAccountSummary.ClearedTrustBalance ?? decimal.Zero,
                TotalAmount = invoiceMatter.FinalizedInvoice.TotalAmount,
                Balance = invoiceMatter.FinalizedInvoice.Balance ?? decimal.Zero,
                AmountPaid = invoiceMatter.FinalizedInvoice.AmountPaid ?? decimal.Zero,
                IssuedDate = invoiceMatter.FinalizedInvoice.InvoiceDate,
                DueDate = invoiceMatter.FinalizedInvoice.DueDate ?? invoiceMatter.FinalizedInvoice.InvoiceDate.AddDays(AccountingConfig.InvoiceDueInDays),
                Name = invoiceMatter.FinalizedInvoice.BillingEntityName,
                ReferenceNumber = invoiceMatter.FinalizedInvoice.InvoiceNumber
            };

            invoiceMatter.InvoiceProcessStatus = InvoiceProcessStatusTypes.Created;
            // Must set status before updating ledger entries

            if (ledgerEntries != null)
            {
                // Each distinct ledger is fetched once; three entries spread over two ledgers
                // cause two GetLedgerByID calls.
                Dictionary<long, Ledger> ledgerCache = new Dictionary<long, Ledger>();
                foreach (LedgerEntry le in ledgerEntries)
                {
                    if (!ledgerCache.ContainsKey(le.LedgerID))
                    {
                        ledgerCache[le.LedgerID] = AccountingService.GetLedgerByID(le.LedgerID);
                    }

                    le.Ledger = ledgerCache[le.LedgerID];
                }

                // Entries are appended to the list of the object now held in FinalizedInvoice,
                // after each has its Ledger attached.
                invoiceMatter.FinalizedInvoice.LedgerEntries.AddRange(ledgerEntries);
            }

            // Inform subscribers invoice has changed.
            try
            {
                // Published with global scope so subscribers outside this work item also receive
                // the committed invoice.
                WorkItem.EventTopics["Accounting.IssueInvoiceInvoiceCommitted"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedInvoice>(invoiceMatter.FinalizedInvoice), null, PublicationScope.Global);


                // Notify ledger entries changed
                if (invoiceMatter.FinalizedInvoice.LedgerEntries != null && invoiceMatter.FinalizedInvoice.LedgerEntries.Count > 0)
                {
                    // Only the last ledger entry is sent with the Added change type, even when
                    // several were attached.
                    LedgerEntryCommittedEventArgs leArgs =
                        new LedgerEntryCommittedEventArgs(LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventType.Added,
                            invoiceMatter.FinalizedInvoice.LedgerEntries.LastOrDefault());

                    WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"].Fire(this, leArgs, null, PublicationScope.Global);
                }
            }
            catch (Exception ex)
            {
                // Subscriber errors are logged and not rethrown, so a failing listener does not
                // turn a saved invoice into CreateFailed.
                Log.Error("Error informing subscribers invoice and/or ledger entries changed.", ex);
            }
        }

        /// <summary>
        /// applys the invoice template to preview.
        /// </summary>
        /// <param name="invoiceMatter">The invoice matter</param>
        /// <param name="invoice">The StoredProcedureInvoice.</param>
        public void ApplyTemplate(MatterInvoiceAggregate invoiceMatter, FormattedInvoice invoice, bool reload)
        {
            // Is the current invoice style the same as that used on this invoice?
            if (reload || (invoiceMatter.Report == null))
            {
                // note this must must be set in the AggregateItem before we create the report else
                // things like header details on the report will not be correct:
                invoiceMatter.ReportContext = new ReportContext(invoiceMatter.InvoiceTemplateID.ToString());
                // Built from the invoice passed in, which may be the prototype or the finalized
                // copy, not from the aggregate's own fields.
                invoiceMatter.ReportContext.State["DivisionID"] = invoiceMatter.AccountingMatter.DivisionID;
                invoiceMatter.ReportContext.State["Invoice"] = invoice;
                // Prototypes have no ID yet, so InvoiceID is stored only once the value is
                // non-zero.
                if (invoice.InvoiceID != default(long))
                {
                    invoiceMatter.ReportContext.State["InvoiceID"] = invoice.InvoiceID;
                }
                invoiceMatter.ReportContext.State["PaymentSignatureReportData"] = new PaymentSignatureReportData(invoice)
                {
                    RetainedAmount = invoice.RetainedAmount,
                    DebtorBalance = invoice.MatterAccountSummary == null ? decimal.Zero : invoice.MatterAccountSummary.DebtorBalance ?? decimal.Zero,
                    TrustBalance = invoice.MatterAccountSummary == null ? decimal.Zero : invoice.MatterAccountSummary.TrustBalance ?? decimal.Zero,
                    UnprotectedTrustBalance = invoice.MatterAccountSummary == null ? decimal.Zero : invoice.MatterAccountSummary.UnprotectedTrustBalance ?? decimal.Zero,
                    ProtectedTrustAmount = invoice.MatterAccountSummary == null ? decimal.Zero : invoice.MatterAccountSummary.ProtectedTrustAmount ?? decimal.Zero,
                    ClearedTrustBalance = invoice.MatterAccountSummary == null ? decimal.Zero : invoice.MatterAccountSummary.ClearedTrustBalance ?? decimal.Zero,
                    TotalAmount = invoice.TotalAmount,
                    Balance = invoice.Balance ?? decimal.Zero,
                    AmountPaid = invoice.AmountPaid ?? decimal.Zero,
                    IssuedDate = invoice.InvoiceDate,
                    DueDate = invoice.DueDate ?? invoice.InvoiceDate.AddDays(AccountingConfig.InvoiceDueInDays),
                    Name = invoice.BillingEntityName,
                    ReferenceNumber = invoice.InvoiceNumber
                };

                // The report is created from the registry with the context already filled, which
                // is why the context is assigned first.
                IInvoiceReport invoiceReport = ReportRegistryService.CreateReport<IInvoiceReport>("report://LANBEREX.SmartClient.Accounting/InvoiceReport", invoiceMatter.ReportContext);

                // First thing to do is assure we have that data set.
                if (invoiceMatter.ReportContext.State.ContainsKey("DivisionID"))
                {
                    long divisionId = (long)invoiceMatter.ReportContext.State["DivisionID"];
                    // Falls back to the first configured division when the matter's division has
                    // no entry; if no divisions exist, SetData receives null.
                    AccountingDivisionConfig divisionConfig = AccountingService.GetAccountingConfig().Divisions.FirstOrDefault(dv => dv.DivisionID == divisionId);
                    if (divisionConfig == null)
                    {
                        divisionConfig = AccountingService.GetAccountingConfig().Divisions.FirstOrDefault();
                    }
                    invoiceReport.SetData(divisionConfig);
                }

                // Apply matter account summary if setting is on
                if (invoiceMatter != null && AccountingService.GetAccountingConfig().IncludeMatterSummaryOnInvoice)
                {
                    long matterId = invoice.MatterID;
                    // The summary is fetched after the payment data above was built, so that data
                    // used the summary the invoice held before this call.
                    UIMatterAccountSummary mas = GetMatterAccountSummary(matterId);
                    if (invoiceMatter.FinalizedInvoice != null)
                    {
                        invoiceMatter.FinalizedInvoice.MatterAccountSummary = mas;
                    }

                    if (invoiceMatter.PrototypeInvoice != null)
                    {
                        invoiceMatter.PrototypeInvoice.MatterAccountSummary = mas;
                    }
                }

                // Stored last; until this point Report keeps its old value or stays null, so a
                // failure above means the next call rebuilds again.
                invoiceMatter.Report = invoiceReport;
            }
        }

        /// <summary>
        /// Gets the matter account summary for the specified matter.
        /// </summary>
        /// <param name="matterId">The matter ID (valid values are positive: negative matter ids are trust accounts).</param>
        /// <returns></returns>
        public UIMatterAccountSummary GetMatterAccountSummary(long matterId)
        {
            // Wraps the service summary in a UI type; a new object is built on each call, so
            // callers sharing it must keep the returned instance.
            return new UIMatterAccountSummary(AccountingService.GetMatterAccountSummary(matterId, true));
        }
        #endregion Methods
    }
    #endregion Invoicing Base Presenter/View
}
