/*
 * Binds the FinaliseSale event type to a FinaliseSaleEventData payload held by the base event.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;

    public class FinaliseSaleEvent : AccountingEvent<FinaliseSaleEventData>
    {
        public FinaliseSaleEvent()
            : base(AccountingEventType.FinaliseSale)
        {
        }
    }
}
