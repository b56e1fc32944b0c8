/*
 * Contract for a transfer view. It receives division and payment method lookups, a payment to
 * show, and source and target account lists through UpdateData overloads.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITrustOfficeTransferView
    {
        void UpdateLookUp(IList<FormattedAccountingDivision> divisions);
        void UpdateTransactionTypeLookup(IList<PaymentMethod> paymentTypes);
        void UpdateData(FormattedPayment paymentInfo);
        void UpdateData(IList<FormattedAccount> sourceAccounts, IList<FormattedAccount> targetAccounts);
    }
}
