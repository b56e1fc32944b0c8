/*
 * Trust payment event built on PaymentEvent, which can be created empty or rebuilt from a stored
 * AccountingEvent.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    public class TrustPaymentEvent : PaymentEvent
    {
        public TrustPaymentEvent() : base(AccountingEventType.TrustPayment)
        {
        }

        /// <summary>
        /// this() runs first and sets the TrustPayment type before LoadState applies the given
        /// state.
        /// </summary>
        public TrustPaymentEvent(AccountingEvent state)
            : this()
        {
            LoadState(state);
        }
    }
}
