/*
 * Bulk payment screen contract built on IItemListView. It receives journals and divisions for
 * lookups, the available disbursement sets alongside the current selection, allocation targets, a
 * journal entry to show and payment status types. CreatePayment returns a formatted journal entry
 * produced by the view.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IBulkPaymentView : IItemListView
    {
        void LoadDefaultData();
        void OnUpdateLookUp(IList<FormattedJournal> journals);

        void OnUpdateData(IList<FormattedDisbursementSet> disbursement,
            IList<FormattedDisbursementSet> selection);
        void UpdateView(IList<DisbursementAllocationTarget> allocations);
        void UpdateView(FormattedJournalEntry entry);
        FormattedJournalEntry CreatePayment();
        void UpdateLookUp(IList<PaymentStatusTypeInfo> paymentStatusTypes);
        void UpdateLookUp(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals);
        /// <summary>
        /// Only journalId is required; divisionId and accountId are nullable, so a journal can be
        /// set without a division or an account.
        /// </summary>
        void SetJournalAccount(long? divisionId, long journalId, long? accountId);
    }
}
