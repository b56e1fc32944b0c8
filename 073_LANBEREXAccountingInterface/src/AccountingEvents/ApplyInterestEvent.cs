/*
 * Interest-application event. It can be created blank or rebuilt from a stored record.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using Infrastructure.Domain;

    public class ApplyInterestEvent : AccountingEvent<ApplyInterestEventData>
    {
        #region constructors
        public ApplyInterestEvent()
            : base(AccountingEventType.ApplyInterest)
        {
        }

        /// <summary>
        /// this() first sets the event type on a blank record. LoadState then swaps in the given
        /// record and rereads its payload and entries.
        /// </summary>
        public ApplyInterestEvent(AccountingEvent state) : this()
        {
            LoadState(state);
        }
        #endregion
    }
}
