/*
 * Presenter for an opening purchase balances page. OnViewReady loads tax code definitions and two
 * allocation target types into the view's lookups, then binds an empty batch whose new rows are
 * purchase entries. Process validates the rows that are not yet processed and throws if any fail,
 * then hands each row to ProcessPurchase through ExecuteAsync, marking it Processed or Failed. The
 * completion callback clears the busy flag and reports the outcome. OnViewReady must run before
 * Process, because _batch is created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Microsoft.Practices.CompositeUI;
using DevExpress.XtraGrid.Columns;

using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

using SelbeRa.SmartClient.Accounting.Interface;


using LANBEREX.Accounting.Library.Expressions;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.Threading;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;

using LANBEREX.Infrastructure.Resources;


using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PurchaseBalancesPageViewPresenter : BaseAccountingPresenter<PurchaseBalancesPageView>
    {
        /// <summary>
        /// Rows keep their status across runs, so a later Process call skips rows already processed
        /// and retries the others.
        /// </summary>
        BindingList<UITransactionEntry> _batch;
        /// <summary>
        /// Set before ExecuteAsync and cleared only in its completion callback, so a Process call
        /// made while work is running returns silently.
        /// </summary>
        bool isProcessing = false;

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Keeps only MatterJob and Account, the two target types that ProcessPurchase maps
            // into line items; the cast through int compares each info's Value with those enum
            // members.
            var types = EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>()
                                 .Where(i => new[] { AllocationTargetTypes.MatterJob, AllocationTargetTypes.Account }.Contains((AllocationTargetTypes)(int)i.Value))
                                 .ToList();

            IList<TaxCodeDefinition> taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();

            base.View.OnUpdateLookup(taxCodeDefns, types);

            _batch = new BindingList<UITransactionEntry>();
            // Supplies the object created when the grid adds a row, so each new row is a Purchase
            // entry whose tax expressions use the same definitions list passed to the lookups.
            _batch.AddingNew += new AddingNewEventHandler((s, e) => e.NewObject = new UITransactionEntry(TransactionType.Purchase)
            {
                TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
            });

            base.View.OnUpdateData(_batch);
        }

        public void Process(long divisionId, long journalId, DateTime balanceDate)
        {
            if (isProcessing) return;

            //Validate entries before processing
            bool isAllValid = true;
            StringBuilder errorCollection = new StringBuilder();
            // ToArray takes a snapshot of the filtered rows, so every pending row is validated and
            // its errors are collected before anything is sent.
            foreach (var en in _batch.Where(en => en.Status != ProcessingStatus.Processed).ToArray())
            {
                if (!en.Validate())
                {
                    isAllValid = false;
                    errorCollection.AppendLine("- " + ((IDataErrorInfo)en).Error);
                }
            }

            // The exception is thrown before isProcessing is set, so nothing is saved and the page
            // stays usable. Two invalid rows give two "- " lines in the message.
            if (!isAllValid)
                throw new ApplicationException("Failed to process some or all of the entries.\n\n" + errorCollection.ToString());

            //Processing in separate thread
                isProcessing = true;
                ExecuteAsync(
                    (s) => {
                        foreach (UITransactionEntry en in _batch.Where(en => en.Status != ProcessingStatus.Processed).ToArray())
                        {
                            // The page's journal and division replace whatever the row held before
                            // it is mapped.
                            en.JournalID = journalId;
                            en.DivisionID = divisionId;

                            try
                            {
                                // Clearing first keeps a stale message off a previously failed row
                                // that now succeeds.
                                en.ClearAllErrors();
                                ProcessPurchase(balanceDate, en);
                                en.Status = ProcessingStatus.Processed;
                            }
                            catch (Exception err)
                            {
                                // One row's failure is recorded on that row, and the loop goes on
                                // with the remaining rows.
                                en.Status = ProcessingStatus.Failed;
                                en.SetEntityError(err.Message);
                            }
                        }
                    },
                    (s) => {
                        isProcessing = false;

                        //Display Success only if back-end process was successful
                        if (s.Error == null && !_batch.Any(en => en.Status == ProcessingStatus.Failed))
                            MessageBoxService.Show("Successfully processed opening balances.", "Opening Balances",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                        else
                            MessageBoxService.Show("Failed to process some opening balances.", "Opening Balances",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                    }
                );
            }

            /// <summary>
            /// Maps one entry to PurchaseEventData and saves it. A null Supplier or Balance throws
            /// here, and Process then marks that entry Failed.
            /// </summary>
            private void ProcessPurchase(DateTime balanceDate, UITransactionEntry entry)
            {
                var data = new PurchaseEventData()
                {
                    JournalID = entry.JournalID,
                    DivisionID = entry.DivisionID,
                    InvoiceNumber = entry.ReferenceNumber,
                    SupplierID = entry.Supplier.SupplierID,
                    SupplierName = entry.Supplier.FullName,
                    SupplierAddress = entry.Supplier.BillingAddress,
                    BalanceAsOf = balanceDate,
                    Balance = entry.Balance
                };

                // Each allocation becomes one billable line item. Only the ID that matches its
                // target type is set, and Target must be of the matching formatted type. A missing
                // tax code or tax is replaced with 1 or 0.
                data.LineItems = entry.Allocation.Select(en => new PurchaseLineItem()
                {
                    MatterID = en.AllocationTargetType == AllocationTargetTypes.MatterJob ? ((FormattedMatter)en.Target).MatterID : null,
                    AccountID = en.AllocationTargetType == AllocationTargetTypes.Account ? ((FormattedAccount)en.Target).AccountID : null,

                    BillingStatus = BillingStatusType.Billable,
                    Description = en.Description,
                    Amount = en.AmountApplied,
                    TaxCodeID = en.TaxCode ?? 1,
                    Tax = en.Tax ?? 0
                }).ToArray();


                //Get business trans date from entry
                var model = new PurchaseEvent()
                {
                    EventTime = entry.TransactionDate,
                    EventInfo = data
                };

                // The entry's transaction date is the business date and balanceDate is the as-of
                // date. For supplier X and reference INV-7, the description reads "Historical
                // Purchase from X (INV-7)".
                AccountingService.SaveHistoricalPurchase(entry.TransactionDate, $"Historical Purchase from {entry.Supplier.FullName} ({entry.ReferenceNumber})", data, data.Balance.Value, data.BalanceAsOf.Value);
            }
        }
    }
