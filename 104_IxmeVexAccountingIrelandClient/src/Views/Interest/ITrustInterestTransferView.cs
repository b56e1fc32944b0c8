/*
 * Contract for the trust interest transfer view, which receives division lookups, payment details,
 * and source and target account lists.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public interface ITrustInterestTransferView
    {
        void UpdateLookUp(IList<FormattedAccountingDivision> divisions);

        void UpdateData(FormattedPayment paymentInfo);

        void UpdateData(IList<FormattedAccount> sourceAccounts,
                        IList<FormattedAccount> targetAccounts);
    }
}
