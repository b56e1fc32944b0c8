/*
 * Base payment-entry contract, extended by the office and trust payment views. CreateTransaction
 * overloads start an entry from nothing, a matter, a disbursement or an unallocated entry.
 * UpdateView pushes either an entry with tracked allocations or the allocations alone. Two events
 * report commit and acceptance, and SetJournalAccount picks the target by account id or account
 * type.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IRecordPaymentView
    {
        /// <summary>
        /// The payment argument is optional here and in the next overload, so a call with no
        /// arguments or with only a matter still compiles.
        /// </summary>
        FormattedJournalEntry CreateTransaction(Payment payment = null);
        FormattedJournalEntry CreateTransaction(FormattedMatter matter, Payment payment = null);
        FormattedJournalEntry CreateTransaction(FormattedMatter matter, FormattedDisbursement disbursement);
        FormattedJournalEntry CreateTransaction(FormattedMatter matter, FormattedDisbursement disbursement, Payment payment);
        FormattedJournalEntry CreateTransaction(UnallocatedEntry unallocatedEntry);
        FormattedJournalEntry ViewPayment(long journalEntryId);

        /// <summary>
        /// Read-only access to the current allocation list.
        /// </summary>
        IList<FormattedAllocationTarget> AllocationTargets { get; }

        void UpdateView(FormattedJournalEntry journalEntry, ItemTrackingList<FormattedAllocationTarget> allocations);
        void UpdateView(IList<FormattedAllocationTarget> allocations);

        /// <summary>
        /// Commit and acceptance are separate events with different handler types.
        /// </summary>
        event UITransactionCommittedEventHandler TransactionCommitted;
        event TransactionAcceptedEventHandler TransactionAccepted;

        void SetJournalAccount(long? divisionId, long? journalId, long? accountId);
        /// <summary>
        /// Fills the same slots as the previous overload but selects by AccountType. Passing a
        /// literal null last is ambiguous between long? and AccountType?.
        /// </summary>
        void SetJournalAccount(long? divisionId, long? journalId, AccountType? accountType);
        /// <summary>
        /// Hands the caller a new allocation target.
        /// </summary>
        FormattedAllocationTarget NewAllocation();
    }
}
