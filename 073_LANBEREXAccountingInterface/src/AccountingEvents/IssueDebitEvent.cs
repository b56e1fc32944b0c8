/*
 * Binds the IssueDebit event type to an IssueDebitEventData payload held by the base event.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using Constants;

    public class IssueDebitEvent : AccountingEvent<IssueDebitEventData>
    {
        #region constructors
        public IssueDebitEvent()
            : base(AccountingEventType.IssueDebit)
        {
        }
        #endregion
    }
}
