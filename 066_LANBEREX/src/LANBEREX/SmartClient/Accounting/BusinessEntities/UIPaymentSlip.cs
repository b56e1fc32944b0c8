/*
 * Decorates a PaymentSlip for the UI. Amount sums the payment amounts on every read. Payments is a
 * BindingList of FormattedPayment built when the slip is decorated.
 */
using System.Linq;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class UIPaymentSlip : PaymentSlipDecorator
    {
        /// <summary>
        /// A snapshot built in OnDecorate, so slip payments added later do not appear here, while
        /// Amount does see them.
        /// </summary>
        IList<FormattedPayment> payments;

        public UIPaymentSlip(PaymentSlip inner) : base(inner) { }

        protected override void OnDecorate(PaymentSlip inner)
        {
            base.OnDecorate(inner);
            // Each slip payment's Payment is wrapped in a new FormattedPayment; the BindingList
            // allows grids to bind to the result.
            payments = new BindingList<FormattedPayment>(PaymentSlipPayments.Select(dsp => new FormattedPayment(dsp.Payment)).ToList());
        }

        public decimal Amount
        {
            get
            {
                // Example: payments of 100 and 40.50 give 140.50; no payments give 0.
                return PaymentSlipPayments.Select(dsp => dsp.Payment).Sum(pm => pm.Amount);
            }
        }

        public IList<FormattedPayment> Payments
        {
            get
            {
                return payments;
            }
        }
    }
}
