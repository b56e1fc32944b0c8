/*
 * General journal event. It can be created blank or rebuilt from a stored record.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using Infrastructure.Domain;

    public class GeneralJournalEvent : AccountingEvent<GeneralJournalEventData>
    {
        #region constructors
        public GeneralJournalEvent()
            : base(AccountingEventType.GeneralJournal)
        {
        }

        /// <summary>
        /// this() sets the event type on a blank record. LoadState then swaps in the given record
        /// and rereads its payload and entries.
        /// </summary>
        public GeneralJournalEvent(AccountingEvent state) : this()
        {
            LoadState(state);
        }
        #endregion
    }
}
