/*
 * Contract for a view that pays supplier disbursements. It creates or opens a journal entry, shows
 * the entry and its disbursement allocations, and takes two kinds of lookups. It also loads
 * purchase sets and sets the supplier context and journal account.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Library.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IPayDisbursementView
    {
        FormattedJournalEntry CreatePayment();
        FormattedJournalEntry ViewPayment(long journalEntryId);
        void UpdateView(FormattedJournalEntry entry);
        void UpdateView(IList<DisbursementAllocationTarget> allocations);
        void UpdateLookUp(IList<PaymentStatusTypeInfo> paymentStatusTypes);
        void UpdateLookUp(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals);
        void LoadPurchases(IList<FormattedDisbursementSet> disbursementSets);
        void SetContextMode(FormattedSupplier supplier);
        /// <summary>
        /// Here journalId is required while division and account are nullable. In
        /// IRecordPaymentView all three are nullable.
        /// </summary>
        void SetJournalAccount(long? divisionId, long journalId, long? accountId);
    }
}
