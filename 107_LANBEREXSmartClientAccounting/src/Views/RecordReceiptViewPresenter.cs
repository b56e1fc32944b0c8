/*
 * Presenter for a receipt-recording view: it builds or loads a journal entry with its transaction,
 * keeps the list of allocation targets the receipt is split across, and pushes both to the view.
 * CreateJournalEntry or LoadJournalEntry has to run first, because they set the shared fields that
 * CreateAllocation, TryUpdateZeroAmount and TryUpdateEmptyDescription read. Allocations made by
 * CreateAllocation get a handler that refreshes the target's balance when the target changes.
 * Invoice lookups go through the accounting service and are translated into client entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using SelbeRa.SmartClient.Accounting.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Library;
using SelbeRa.SmartClient.Accounting;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Accounting.Library.Utils;
using LANBEREX.Accounting.Interface.DataTypes;
using Spring.Expressions;
using Spring.Objects;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.Commands;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Accounting.Views;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class RecordReceiptViewPresenter : BaseAccountingPresenter<IRecordReceiptView>
    {
        /// <summary>
        /// Set by CreateJournalEntry or LoadJournalEntry; CreateAllocation reads its tax-inclusive
        /// flag.
        /// </summary>
        private FormattedJournalEntry formattedJournalEntry;

        private FormattedTransaction formattedTransaction;

        /// <summary>
        /// Replaced with a new list on every create or load, so allocations never carry over
        /// between entries.
        /// </summary>
        private ItemTrackingList<FormattedAllocationTarget> allocations;

        /// <summary>
        /// Only assigned in LoadJournalEntry, and only when the loaded entry has a transaction.
        /// </summary>
        private FormattedPayment payment;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }
        
        public FormattedJournalEntry CreateJournalEntry()
        {
            // Prototype receipt dated now with a zero amount; the remaining arguments are left
            // null.
            JournalEntry journalEntry = TransactionUtils.MakePrototypeReceipt(null, DateTime.Now, decimal.Zero, null, null);

            formattedTransaction = new FormattedTransaction(journalEntry.Transaction);
            // The next line assumes the prototype transaction carries at least one journal entry.
            formattedJournalEntry = formattedTransaction.JournalEntries.FirstOrDefault();
            formattedJournalEntry.IsTaxInclusive = true;

            // Clearance date is the transaction date plus the configured cheque clearance days,
            // e.g. a 3-day setting gives the transaction date plus 3.
            formattedTransaction.Payment.ClearanceDate = formattedTransaction.TransactionDate.AddDays(AccountingConfig.BankChequeClearanceDays);

            allocations = new ItemTrackingList<FormattedAllocationTarget>();

            View.UpdateView(formattedJournalEntry, formattedTransaction);
            View.UpdateView(allocations);

            return formattedJournalEntry;
        }

        public FormattedJournalEntry LoadJournalEntry(long journalEntryId)
        {
            JournalEntry journalEntry = new JournalEntry();

            allocations = new ItemTrackingList<FormattedAllocationTarget>();
            formattedJournalEntry = new FormattedJournalEntry(journalEntry);
            formattedTransaction = new FormattedTransaction(journalEntry.Transaction);

            // Guards the payment read for an entry that has no transaction.
            if (formattedJournalEntry.Transaction != null)
            {
                payment = formattedJournalEntry.Transaction.Payment;
            }

            // Both checks are needed: the key must exist and hold a non-null matter before the
            // cast.
            if (WorkItem.Items.Contains("ParentMatter") && WorkItem.Items["ParentMatter"] != null)
            {
                FormattedMatter matter = (FormattedMatter)WorkItem.Items["ParentMatter"];

                // Set default allocation to the parent matter
                FormattedAllocationTarget allocation = new FormattedAllocationTarget
                                                   {
                                                       AllocationTargetType = AllocationTargetTypes.MatterCredits,
                                                       Target = matter
                                                   };
                
                allocations.Add(allocation);
            }

            View.UpdateView(formattedJournalEntry, formattedTransaction);
            View.UpdateView(allocations);

            return formattedJournalEntry;
        }

        public FormattedAllocationTarget CreateAllocation()
        {
            // Tax code definitions are fetched again on each call, so every new allocation uses
            // the current set.
            var taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            var targetExpression = AccountingExpressions.Tax(taxCodeDefinitions);
            var componentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions);

            // TaxExclusive is the inverse of the entry flag; a new entry is tax inclusive, so its
            // allocations start with TaxExclusive false.
            FormattedAllocationTarget allocationTarget = new FormattedAllocationTarget
            {
                TaxExpression = targetExpression,
                TaxComponentExpression = componentExpression,
                TaxExclusive = !formattedJournalEntry.IsTaxInclusive
            };

            // Subscribing here means only allocations made through this method get their balance
            // refreshed when the target changes.
            allocationTarget.PropertyChanged += allocation_PropertyChanged;
            return allocationTarget;
        }

        public bool TryUpdateZeroAmount(decimal amountRemaining)
        {
            // Picks only the first allocation still at zero; others stay untouched.
            FormattedAllocationTarget allocation = allocations.FirstOrDefault(a => a.AmountApplied == decimal.Zero);

            // Only a positive remainder is applied, e.g. 150 remaining fills the zero allocation
            // with 150 and returns true; zero or negative returns false and changes nothing.
            if (allocation != null && amountRemaining > decimal.Zero)
            {
                allocation.EditAmount = (amountRemaining > decimal.Zero) ? amountRemaining : decimal.Zero;
                return true;
            }

            return false;
        }

        public void TryUpdateEmptyDescription(string description)
        {
            // A null or empty description is ignored, so it never overwrites anything.
            if (string.IsNullOrEmpty(description))
            {
                return;
            }

            // Fills just the first allocation without a description.
            FormattedAllocationTarget allocation = allocations.FirstOrDefault(a => string.IsNullOrEmpty(a.Description));

            if (allocation != null)
            {
                allocation.Description = description;
            }
        }

        void allocation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property leave the balance as it is.
            if (e.PropertyName != "Target")
            {
                return;
            }

            FormattedAllocationTarget allocation = (FormattedAllocationTarget)sender;
            
            if (allocation.Target is FormattedMatter)
            {
                var matterSummary = this.GetMatterSummary((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter)allocation.Target);
                // Shows the negated office balance, e.g. an office balance of -500 appears as 500;
                // a null balance stays null.
                allocation.TargetAccountBalance = matterSummary.MatterAccountSummary.OfficeBalance == null ? null : (-matterSummary.MatterAccountSummary.OfficeBalance.GetValueOrDefault());
            }
            else
            {
                // Non-matter targets have no balance to show.
                allocation.TargetAccountBalance = null;
            }
        }

        public Invoice GetInvoiceByID(long invoiceId)
        {
            // The service result is translated into the client-side Invoice entity.
            return this.EntityTranslatorService.Translate<Invoice>(AccountingService.GetInvoiceByID(invoiceId));
        }

        public Invoice GetInvoiceByNumber(string invoiceNumber)
        {
            return this.EntityTranslatorService.Translate<Invoice>(AccountingService.GetInvoiceByNumber(invoiceNumber));
        }
    }
}
