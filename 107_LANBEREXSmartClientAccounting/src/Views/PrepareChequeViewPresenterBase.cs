/*
 * Base for cheque-preparation presenters, adding a reprint request sent through the inherited
 * accounting service.
 */
using System.Collections.Generic;
using System.Linq;

using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public abstract class PrepareChequeViewPresenterBase<TView> : BaseAccountingPresenter<TView>
    {       
        public void MarkForReprint(IList<FormattedPayment> cheques)
        {
            // All cheques go in one service call, each by payment id with status Requested; an
            // empty list sends an empty array.
            this.AccountingService.UpdatePaymentStatus(cheques.Select(cq => new PaymentStatusUpdateAggregate() { PaymentID = cq.PaymentID, ChequeStatus = ChequeStatusType.Requested }).ToArray());
        }
    }
}
