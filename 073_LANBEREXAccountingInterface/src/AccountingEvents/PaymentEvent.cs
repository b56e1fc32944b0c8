/*
 * Abstract base that shares the PaymentEventData payload across payment events. Each subclass
 * supplies the concrete event type.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using Infrastructure.Domain;

    public abstract class PaymentEvent : AccountingEvent<PaymentEventData>
    {
        protected PaymentEvent(AccountingEventType eventType) : base(eventType)
        {
        }
    }
}
