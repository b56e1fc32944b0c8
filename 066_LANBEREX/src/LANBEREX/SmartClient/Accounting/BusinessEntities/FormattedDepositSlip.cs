/*
 * Wraps a deposit slip together with its list of payments for display. The payments are split once
 * into cheque and non-cheque lists by payment method type. Assigning Payments rebuilds both lists,
 * so the split always follows the latest assignment. Amount is the sum of every payment amount.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedDepositSlip : DepositSlipDecorator
    {
        private IList<UIDepositSlipPayment> payments;
        private IList<UIDepositSlipPayment> chequePayments;
        private IList<UIDepositSlipPayment> nonChequePayments;

        public FormattedDepositSlip(DepositSlip depositSlip, IList<UIDepositSlipPayment> paymentsList)
            : base(depositSlip)
        {
            // A null list leaves payments and both split lists null. A non-null list is copied
            // first, so later changes to the caller's list do not reach this slip.
            if (paymentsList != null)
            {
                payments = paymentsList.ToList();
                chequePayments = payments.Where(pm => pm.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment).ToList();
                nonChequePayments = payments.Where(pm => pm.PaymentMethod.PaymentMethodType != (short)PaymentMethodType.ChequePayment).ToList();
            }
        }

        protected override void OnDecorate(DepositSlip inner)
        {
            base.OnDecorate(inner);
        }

        /// <summary>
        /// Adds up Amount across every payment, so an empty list gives 0. Cheque and non-cheque
        /// payments are both counted.
        /// </summary>
        public decimal Amount
        {
            get { return Payments.Select(dsp => dsp).Sum(pm => pm.Amount); }
        }

        public IList<UIDepositSlipPayment> Payments
        {
            get { return payments; }
            // Unlike the constructor, this keeps the given list itself rather than a copy. The
            // cheque and non-cheque lists are still rebuilt from it straight away.
            set
            {
                payments = value;
                chequePayments = payments.Where(pm => pm.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment).ToList();
                nonChequePayments = payments.Where(pm => pm.PaymentMethod.PaymentMethodType != (short)PaymentMethodType.ChequePayment).ToList();
            }
        }

        public IList<UIDepositSlipPayment> ChequePayments
        {
            get { return chequePayments; }
        }

        public IList<UIDepositSlipPayment> NonChequePayments
        {
            get { return nonChequePayments; }
        }
    }
}
