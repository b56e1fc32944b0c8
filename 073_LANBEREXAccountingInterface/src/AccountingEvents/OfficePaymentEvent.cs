/*
 * Office payment event built on PaymentEvent. It can be created blank or rebuilt from a stored
 * record.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using Infrastructure.Domain;

    public class OfficePaymentEvent : PaymentEvent
    {
        #region constructors
        public OfficePaymentEvent() : base(AccountingEventType.OfficePayment)
        {
        }

        /// <summary>
        /// this() sets the OfficePayment type on a blank record. LoadState then replaces that
        /// record with the given one and unpacks it.
        /// </summary>
        public OfficePaymentEvent(AccountingEvent state)
            : this()
        {
            LoadState(state);
        }
        #endregion
    }
}
