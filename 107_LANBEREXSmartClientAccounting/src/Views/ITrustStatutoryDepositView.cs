/*
 * Contract for a statutory deposit view. It receives trust journal and payment method lookups, and
 * a transaction with two account summaries: one statutory, one cash.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITrustStatutoryDepositView
    {
        void UpdateLookUp(IList<FormattedJournal> trustJournals, IList<PaymentMethod> paymentMethods);

        void UpdateData(FormattedTransaction transaction,
            FormattedAccountSummary statAccountSummary, FormattedAccountSummary cashAccountSummary);
    }
}
