/*
 * Trust payment view contract: the record-payment view plus one lookup call that passes supported
 * payment methods along with divisions and journals.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using  LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITrustPaymentView : IRecordPaymentView
    {
        void UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals, IList<PaymentMethodType> supportedPaymentMethods);
    }
}
