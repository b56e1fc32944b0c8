/*
 * Base receipt-entry contract, extended by the office and trust receipt views. It covers creating
 * or viewing a receipt, reading allocations and an out-of-balance flag, pushing entries and
 * allocations, setting the journal account and loading attachments.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IRecordReceiptView
    {
        event TransactionAcceptedEventHandler TransactionAccepted;

        FormattedJournalEntry CreateReceipt();
        FormattedJournalEntry ViewReceipt(long journalEntryId);

        IList<FormattedAllocationTarget> AllocationTargets { get; }
        /// <summary>
        /// Read-only flag that callers can check on the view.
        /// </summary>
        bool IsOutOfBalance { get; }

        void UpdateView(FormattedJournalEntry entry, FormattedTransaction transaction);
        void UpdateView(IList<FormattedAllocationTarget> allocations);
        /// <summary>
        /// All three ids are nullable, matching the long? overload on IRecordPaymentView.
        /// </summary>
        void SetJournalAccount(long? divisionId, long? journalId, long? accountId);
        /// <summary>
        /// Attachments arrive as a single string.
        /// </summary>
        void LoadAttachments(string attachments);
    }
}
