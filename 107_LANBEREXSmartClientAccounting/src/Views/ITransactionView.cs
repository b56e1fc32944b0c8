/*
 * Contract for a transaction display view. It is asked to show a transaction by id. It also
 * receives the original transaction, its ledger entries, and tax, journal, billing status and
 * payment type lookups.
 */
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITransactionView
    {
        void ViewTransaction(long transactionId);
        void UpdateData(FormattedTransaction originalTransaction);
        /// <summary>
        /// This overload is told apart from the one above by its list argument type.
        /// </summary>
        void UpdateData(IList<FormattedLedgerEntry> ledgerEntries);

        void UpdateLookUp(IList<TaxCodeDefinition> taxCodes,
                          IList<FormattedJournal> journals,
                          IList<BillingStatusTypeInfo> billingStatusTypes, IList<PaymentMethodTypeInfo> paymentTypes);
    }
}
