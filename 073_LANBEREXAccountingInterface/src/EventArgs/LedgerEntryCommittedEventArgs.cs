/*
 * Event data for a committed ledger entry: it pairs the entry with its change type, hands both
 * unchanged to the generic changed-event base, and is serializable as a data contract.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.Accounting.Interface.EventArgs
{
    [DataContract]
    public class LedgerEntryCommittedEventArgs : ChangedEventArgs<LedgerEntry>
    {
        #region Public Shared Properties

        /// <summary>
        /// Shared instance with change type None and no entity, for raising the event when nothing
        /// changed.
        /// </summary>
        public static readonly LedgerEntryCommittedEventArgs Empty = new LedgerEntryCommittedEventArgs(
            ChangedEventType.None, null);

        #endregion

        #region Public Methods

        public LedgerEntryCommittedEventArgs(ChangedEventType changeType, LedgerEntry entity)
            : base(changeType, entity) { }
        #endregion

    }
}
