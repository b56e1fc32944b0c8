/*
 * Gathers historical opening balances per matter, validates their unprocessed invoice and
 * disbursement entries, and saves them through the accounting service on a background thread.
 * GetMatterBalances lazily builds and caches one MatterBalances per matter summary, which
 * LoadMatter hands to the view. _batch holds the matters listed in the view and decides which
 * cached entries Process saves. OnViewReady must run first, because it loads the tax code
 * definitions that GetMatterBalances feeds into the tax expressions. Process validates
 * synchronously and throws on failure, then saves matter by matter, removing each success from the
 * batch and cache on the UI thread, and reports the collected errors once all saves finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Library.Expressions;
using Humanizer;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterBalancesPageViewPresenter : BaseAccountingPresenter<MatterBalancesPageView>
    {
        /// <summary>
        /// Given to the view in OnViewReady as a BindingList, so removals made after a save show in
        /// the bound list; Process only saves cached matters still present here.
        /// </summary>
        private BindingList<UIMatterAccountSummary> _batch;
        /// <summary>
        /// Cache of per-matter balances keyed by the summary instance; an entry is dropped once
        /// saved, so loading that matter again builds a fresh MatterBalances.
        /// </summary>
        private IDictionary<UIMatterAccountSummary, MatterBalances> _matterBalancesMap;
        /// <summary>
        /// Null until OnViewReady has run.
        /// </summary>
        private IList<TaxCodeDefinition> taxCodeDefns;
        /// <summary>
        /// Cleared only by the completion callback of the background save.
        /// </summary>
        private bool isProcessing = false;

        public MatterBalancesPageViewPresenter()
        {
            _batch = new BindingList<UIMatterAccountSummary>();
            _matterBalancesMap = new Dictionary<UIMatterAccountSummary, MatterBalances>();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            View.OnUpdateLookup(taxCodeDefns);
            View.OnUpdateData(_batch);            
        }

        public void LoadMatter(UIMatterAccountSummary matter)
        {
            // A null matter yields null, which is passed to the view as is.
            var data = GetMatterBalances(matter);
            View.OnUpdateData(data);
        }

        public MatterBalances GetMatterBalances(UIMatterAccountSummary matter)
        {
            if (matter == null)
                return null;
        
            MatterBalances balances;
            
            // Only the first request for a matter builds balances, so edits made in the view stay
            // on the cached instance until it is processed.
            if (!_matterBalancesMap.ContainsKey(matter))
            {
                balances = new MatterBalances(matter.FormattedMatter, AccountingExpressions.Tax(taxCodeDefns), AccountingExpressions.TaxComponent(taxCodeDefns));
                balances.MatterAccountSummary = matter;
                // Refreshes the summary from the service by matter ID, on first load only.
                matter.Decorate(AccountingService.GetMatterAccountSummary(matter.FormattedMatter.MatterID, false));
                _matterBalancesMap[matter] = balances;
            }
            balances = _matterBalancesMap[matter];
            return balances;
        }

        public void Process(long journalId, DateTime balanceDate)
        {
            var validated = true;
            var errorMessages = new StringBuilder();

            // Matters in the batch that were never loaded have no cache entry and are skipped, as
            // are cached matters no longer in the batch.
            var mattersToProcess = _matterBalancesMap.Values.Where(mb => _batch.Contains(mb.MatterAccountSummary)).ToArray();

            // Every failure is collected before throwing; invoices add one line per failing entry,
            // so a matter with two bad invoices is listed twice.
            foreach (var entry in mattersToProcess.SelectMany(mb => (mb).Invoices).Where(en => en.Status != ProcessingStatus.Processed).ToArray())
            {
                if(!entry.Validate())
                {
                    validated = false;
                    errorMessages.AppendFormat(" - Matter {0} invoices failed to validate.\r\n", entry.Matter.MatterNumber);
                }
            }

            // Disbursements add at most one line per matter, since Any stops at the first invalid
            // entry.
            foreach (var item in mattersToProcess.Select(mb => new { Matter = mb.MatterAccountSummary, Disbursements = mb.Disbursements.Where(en => en.Status != ProcessingStatus.Processed).ToArray()} ))
            {
                if(item.Disbursements.Any(d => !d.Validate()))
                {
                    validated = false;
                    errorMessages.AppendFormat(" - Matter {0} disbursements failed to validate.\r\n", item.Matter.MatterNumber);
                }
            }

            // This runs before the isProcessing check, so validation errors are still raised while
            // an earlier save is running.
            if(!validated)
            {
                throw new ApplicationException("Failed to process some or all of the entries.\n\n" + errorMessages.ToString());
            }

            // A second call while a save is running returns without any message. The flag is set
            // before the background work is queued, so it takes effect at once.
            if (isProcessing)
                return;

            isProcessing = true;
            // The first delegate does the saving; the second runs when it completes, carrying the
            // result state.
            ExecuteAsync(delegate
                             {
                                 // mattersToProcess was fixed before queueing, so later changes to
                                 // the batch do not alter this run.
                                 foreach (var entry in mattersToProcess.Where(mb => !mb.Processed))
                                 {
                                     // GetSalesEvent returns null for an invoice without
                                     // allocations, so this array can hold nulls.
                                     var invoiceEvents = entry.Invoices.Where(en => en.Status != ProcessingStatus.Processed)
                                            .Select(en => GetSalesEvent(balanceDate, en)).ToArray();

                                     var disbursementEvents = entry.Disbursements.Where(en => en.Status != ProcessingStatus.Processed)
                                            .Select(en => GetUnbilledDisbursement(journalId, en)).ToArray();

                                     // A failure only skips its own matter: it stays in the batch
                                     // and cache with statuses unchanged, and the loop moves on.
                                     try
                                     {
                                         AccountingService.SaveHistoricalMatterBalances(entry.MatterAccountSummary.FormattedMatter.MatterID, balanceDate, invoiceEvents, disbursementEvents, entry.UnappliedCredits, entry.TrustBalance);
                                         // Send blocks until the UI thread has run the update, so
                                         // collections and view change there before the next
                                         // matter is saved.
                                         WorkItem.RootWorkItem.Items.Get<SynchronizationContext>("item://LANBEREX.SmartClient.Infrastructure/SynchronizationContext").Send(s =>
                                         {
                                             _batch.Remove(entry.MatterAccountSummary);
                                             _matterBalancesMap.Remove(entry.MatterAccountSummary);
                                             // Clears the matter detail the view is showing.
                                             View.OnUpdateData((MatterBalances)null);
                                             entry.Processed = true;
                                             entry.Disbursements.ForEach(en => en.Status = ProcessingStatus.Processed);
                                             entry.Invoices.ForEach(en => en.Status = ProcessingStatus.Processed);
                                         }, null);
                                     }
                                     catch (Exception ex)
                                     {
                                         // Validation threw if it had added anything, so only save
                                         // errors land here; the background loop appends and the
                                         // callback reads.
                                         errorMessages.AppendLine("- " + ex.Message);
                                     }
                                 }
                             },
                            delegate(ExecutionState s)
                                {
                                    // Reset before the message box so a new Process call is
                                    // accepted once the user sees the result.
                                    isProcessing = false;
                                    if (string.IsNullOrEmpty(errorMessages.ToString()))
                                        MessageBoxService.Show("Successfully processed opening balances.", "Opening Balances", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBoxService.Show("Failed to process some opening balances.\r\n\r\n" + errorMessages, "Opening Balances", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                });
        }

        /// <summary>
        /// Builds one line item per allocation with Units 1 and UnitPrice equal to the amount
        /// applied, so each line totals its allocation; an allocation of 250 becomes 1 × 250.
        /// </summary>
        private AccountingEvent GetSalesEvent(DateTime balanceDate, UITransactionEntry entry)
        {
            // Null here is passed on to the saved invoice events.
            if (entry.Allocation.Count == 0)
                return null;

            var data = new SaleEventData
                           {
                               InvoiceNumber = entry.ReferenceNumber,
                               IsDraft = false,
                               MatterID = entry.Matter.MatterID,
                               BalanceAsOf = balanceDate,
                               Balance = entry.Balance
                           };

            data.LineItems = new List<SaleLineItem>();
            // The allocation target is cast to InvoiceItemType, and its enum name becomes the line
            // description.
            entry.Allocation.Select(a => new SaleLineItem
                               {
                                   ItemType = (InvoiceItemType)a.Target,
                                   Description = ((InvoiceItemType)a.Target).ToString(),
                                   Units = 1,
                                   UnitPrice = a.AmountApplied,
                                   Tax = a.Tax.GetValueOrDefault(),
                                   TaxCodeID = a.TaxCode.GetValueOrDefault()
                               }).ForEach(li => data.LineItems.Add(li));

            return new SaleEvent
                       {
                           EventTime = entry.TransactionDate,
                           EventInfo = data,
                           Description = string.Format("Historical Issued Invoice '{0}'", entry.ReferenceNumber)
                       }.GetState();
        }

        /// <summary>
        /// Each disbursement becomes an office payment event with one OfficeReceipt allocation
        /// against its matter; a missing tax code becomes 1 and missing tax becomes 0.
        /// </summary>
        private AccountingEvent GetUnbilledDisbursement(long journalId, UIDisbursementEntry en)
        {
            var data = new PaymentEventData
                       {
                           JournalID = journalId,
                           OtherParty = en.OtherEntityName,
                           Allocations = new List<AllocationTarget>()
                       };

            var allocationTarget = new AllocationTarget
                                       {
                                           MatterID = en.MatterID,
                                           AllocationTargetType = AllocationTargetTypes.OfficeReceipt,
                                           Description = en.Description,
                                           AmountApplied = en.Amount,
                                           TaxCode = en.TaxCode.GetValueOrDefault(1L),
                                           Tax = en.Tax.GetValueOrDefault(),
                                       };

            data.Allocations.Add(allocationTarget);

            // The event is stamped with the disbursement's entry date.
            return new OfficePaymentEvent
            {
                EventTime = en.EntryDate,
                EventInfo = data,
                Description = "Historical Disbursement: " + en.Description
            }.GetState();
        }
    }
}
