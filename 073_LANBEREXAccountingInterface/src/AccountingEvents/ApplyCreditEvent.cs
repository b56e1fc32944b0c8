/*
 * Binds the ApplyCredit event type to an ApplyCreditEventData payload held by the base event.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;

    public class ApplyCreditEvent : AccountingEvent<ApplyCreditEventData>
    {
        public ApplyCreditEvent()
            : base(AccountingEventType.ApplyCredit)
        {
        }
    }
}
