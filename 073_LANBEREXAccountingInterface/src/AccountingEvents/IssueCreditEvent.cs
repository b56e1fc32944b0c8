/*
 * Binds the IssueCredit event type to an IssueCreditEventData payload held by the base event.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using Constants;

    public class IssueCreditEvent : AccountingEvent<IssueCreditEventData>
    {
        #region constructors
        public IssueCreditEvent()
            : base(AccountingEventType.IssueCredit)
        {
        }
        #endregion
    }
}
