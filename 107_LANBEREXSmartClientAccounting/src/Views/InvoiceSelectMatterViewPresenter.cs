/*
 * Drives the matter-selection page of the invoice wizard. It searches for invoiceable matters,
 * shows them minus those already chosen, and turns chosen matters into invoice targets on the work
 * item. OnViewReady must run first, since it caches the work item and the selected-matter list
 * that FindInvoices, AddTarget and RemoveTarget rely on. Searches run through ExecuteAsync: the
 * first delegate builds the result and the second filters and shows it. How targets are added or
 * removed depends on the work item's action: a composite issue keeps one master target holding
 * many matter IDs, and other actions keep one target per matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.Infrastructure.Library.DataTypes;
using PageInfo = LANBEREX.Infrastructure.Interface.PageInfo;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class InvoiceSelectMatterViewPresenter : BaseAccountingPresenter<IInvoiceSelectMatterView>
    {
        /// <summary>
        /// Taken from the work item in OnViewReady and used to filter search results, so it is null
        /// until the view is ready.
        /// </summary>
        private IList<UIMatterAccountSummary> selectedMatters;
        private IssueInvoiceWorkItem invoiceWorkItem;

        public override void OnViewReady()
        {
            base.OnViewReady();
            // A direct cast, so this throws InvalidCastException if the presenter is hosted by any
            // other kind of work item.
            invoiceWorkItem = (IssueInvoiceWorkItem)WorkItem;
            selectedMatters = invoiceWorkItem.SelectedMatters;
            // Shows the matters already chosen, so the selection grid is filled before any search
            // runs.
            View.UpdateSelectedList(selectedMatters);
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Translates the UI criteria into matter and invoice-item criteria, queries the service
        /// and shows one page of results.
        /// </summary>
        public void FindInvoices(UnbilledInvoiceSearchCriteria criteria, PageInfo pageInfo)
        {
            // An empty client name becomes null, so it is sent as no filter rather than as a match
            // on an empty name.
            string clientName = string.IsNullOrEmpty(criteria.ClientName) ? null : criteria.ClientName;
            string matterNumber = null;
            Range<string>? matterNumberRange = null;
            // With both min and max set, the search uses a range (e.g. "100" to "200"). With only
            // min set, it matches that number exactly. With only max set, nothing is filled,
            // because max is read only when min is present.
            if (!string.IsNullOrEmpty(criteria.MatterNumberMin))
            {
                if (!string.IsNullOrEmpty(criteria.MatterNumberMax))
                {
                    matterNumberRange = new Range<string>(criteria.MatterNumberMin, criteria.MatterNumberMax);
                }
                else
                {
                    matterNumber = criteria.MatterNumberMin;
                }
            }
            var maxInvoiceDate = criteria.BillingPeriodEnd;
            var minInvoiceDate = criteria.BillingPeriodStart;
            IPagedList<UIMatterAccountSummary> invoiceableMatters = null;
            if (pageInfo == null)
            {
                // When the caller gives no paging, the first page of 200 rows is used.
                pageInfo = new PageInfo(0, 200);
            }
            // The second delegate reads invoiceableMatters, so it relies on the first delegate
            // having assigned it.
            ExecuteAsync(
                delegate
                {
                    // Matter labels are combined with All, so a matter must carry every selected
                    // label. The billing period bounds the invoice items considered.
                    var mas = AccountingService.FindInvoiceableMatters(new MatterSearchCriteria
                                                                           {
                                                                               Keywords = criteria.Keyword,
                                                                               ClientName = clientName,
                                                                               MatterNumber = matterNumber,
                                                                               MatterNumberRange = matterNumberRange,
                                                                               DivisionID = criteria.DivisionID,
                                                                               ResponsibleEmployeeID = criteria.ResponsiblePersonID,
                                                                               ActingEmployeeID = criteria.ActingPersonID,
                                                                               ClientLabelIDs = criteria.ClientLabelIds,
                                                                               IncludedMatterLabelIds = criteria.MatterLabelIds,
                                                                               IncludedMatterLabelsOperator = LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator.All
                                                                           }
                                                              ,
                                                              new InvoiceItemSearchCriteria
                                                                  {
                                                                      StartDate = minInvoiceDate,
                                                                      EndTime = maxInvoiceDate
                                                                  }, pageInfo, false);

                    // Each service record is paired with a FormattedMatter built from its
                    // translated Matter, and the paged list is wrapped for item tracking.
                    invoiceableMatters =
                        new ItemTrackingList<UIMatterAccountSummary>(
                            PagedListBuilder.Build(mas,
                                                   ma =>
                                                       new UIMatterAccountSummary(ma,
                                                                                  new FormattedMatter(
                                                                                      EntityTranslatorService.Translate
                                                                                          <Matter>(ma.Matter)))));
                },
                delegate
                {
                    //remove matters that are already selected
                    long[] selectedMatterIds = selectedMatters.Select(m => m.MatterID).ToArray();
                    // ToArray copies the matches first, so removing from invoiceableMatters does
                    // not alter the sequence being enumerated. For example, a page of 200 that
                    // contains 3 already-selected matters shows 197 rows.
                    invoiceableMatters.Where(m => selectedMatterIds.Contains(m.MatterID)).ToArray().ForEach(m => invoiceableMatters.Remove(m));
                    View.UpdateSearchResult(invoiceableMatters);
                });
        }

        /// <summary>
        /// Adds an invoice target for a matter unless a target for that matter already exists; for a
        /// composite issue the matter id is held on the master only once.
        /// </summary>
        public void AddTarget(UIMatterAccountSummary sm, DateTime? periodStart, DateTime? periodEnd)
        {
            // A composite issue skips the duplicate check, because every matter joins the same
            // master target.
            var isCrossMatter = invoiceWorkItem.Action == InvoiceAction.CompositeIssue;
            if (isCrossMatter || invoiceWorkItem.TargetInvoices.All(aggregate => aggregate.AccountingMatter.MatterID != sm.FormattedMatter.MatterID))
            {
                // The template is chosen in this order: the accounting matter's own template, then
                // the client's, then the configured default, then Guid.Empty.
                var accMatter = AccountingService.GetAccountingMatter(sm.MatterID);
                var target = new MatterInvoiceAggregate()
                    {
                        AccountingMatter = sm.FormattedMatter,
                        InvoiceTemplateID = accMatter.InvoiceTemplateID.HasValue ? accMatter.InvoiceTemplateID.GetValueOrDefault() : (sm.FormattedMatter.Client.InvoiceTemplateID.HasValue? sm.FormattedMatter.Client.InvoiceTemplateID.GetValueOrDefault() : (AccountingConfig.DefaultInvoiceTemplate.HasValue? AccountingConfig.DefaultInvoiceTemplate.GetValueOrDefault() : Guid.Empty)),
                        BillingPeriodStart = periodStart,
                        BillingPeriodEnd = periodEnd,
                        PendingFees = sm.PendingFees,
                        CreateBlankInvoice = invoiceWorkItem.Action ==
                                             InvoiceAction.BlankSingleIssue,
                        CreateDisbursementOnlyInvoice = invoiceWorkItem.Action == InvoiceAction.IssueDisbursementOnlyInvoice,
                    };

                if (isCrossMatter)
                {
                    // The first target in the list is the master. On the first call there is none,
                    // so the new target becomes the master.
                    var master = invoiceWorkItem.TargetInvoices.FirstOrDefault() ?? target;
                    if (invoiceWorkItem.TargetInvoices.Count == 0)
                    {
                        invoiceWorkItem.TargetInvoices.Add(target);
                    }
                    else
                    {
                        // Later matters overwrite the master's period and template, so the last
                        // matter added decides them. The newly built target object is then
                        // dropped.
                        master.BillingPeriodStart = target.BillingPeriodStart;
                        master.BillingPeriodEnd = target.BillingPeriodEnd;
                        master.InvoiceTemplateID = target.InvoiceTemplateID;
                        target = master;
                    }
                    // This runs for the first matter and for every later one, so the master's own
                    // matter is also listed among the composite IDs.
                    target.AddCompositeMatterID(sm.MatterID);
                }
                else
                {
                    invoiceWorkItem.TargetInvoices.Add(target);
                }
            }
        }

        /// <summary>
        /// Undoes AddTarget for one matter and also drops that matter from the work item's selected
        /// matters.
        /// </summary>
        public void RemoveTarget(UIMatterAccountSummary selected, DateTime? periodStart, DateTime? periodEnd)
        {
            var isCrossMatter = invoiceWorkItem.Action == InvoiceAction.CompositeIssue;
            if (isCrossMatter)
            {
                // A composite issue only takes the matter ID off the master target and leaves the
                // target itself in the list.
                var master = invoiceWorkItem.TargetInvoices.FirstOrDefault();
                if (master != null)
                    master.RemoveCompositeMatterID(selected.MatterID);
            }
            else
            {
                // SingleOrDefault throws if more than one target has this matter. AddTarget's
                // duplicate check keeps non-composite targets to one per matter.
                var equivalentSearchResult = invoiceWorkItem.TargetInvoices.SingleOrDefault(em => selected.FormattedMatter.MatterID == em.AccountingMatter.MatterID);
                if (equivalentSearchResult != null)
                    invoiceWorkItem.TargetInvoices.Remove(equivalentSearchResult);
            }

            // This step runs whichever branch ran above, matching on FormattedMatter.MatterID.
            var matter = invoiceWorkItem.SelectedMatters.SingleOrDefault(ma => ma.MatterID == selected.FormattedMatter.MatterID);
            if (matter != null)
                invoiceWorkItem.SelectedMatters.Remove(matter);
        }
    }
}
