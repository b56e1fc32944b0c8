/*
 * Binds the ApplyDebit event type to an ApplyDebitEventEventData payload held by the base event.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;

    public class ApplyDebitEvent : AccountingEvent<ApplyDebitEventEventData>
    {
        public ApplyDebitEvent()
            : base(AccountingEventType.ApplyDebit)
        {            
        }

    }
}
