/*
 * Contract for a payment details view. It loads or updates a payment, limits the allowed payment
 * methods, and receives method and cheque-type lookups.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IPaymentDetailsView
    {
        /// <summary>
        /// A settable list of transaction types held on the view, and the only property in this
        /// contract.
        /// </summary>
        IList<TransactionType> TransactionTypes { get; set; }
        void LoadPayment(FormattedPayment payment);
        void SetValidPaymentMethods(IList<PaymentMethodType> methods);
        void UpdateData(FormattedPayment payment);
        void UpdateLookUp(IList<UIPaymentMethod> paymentMethods, IList<ChequeTypeInfo> chequeTypes);
    }
}
