/*
 * Reconciliation is a data-contract entity for one reconciliation record: its date, bank and book
 * balances, account and journal IDs, a file storage reference, audit fields and two collections of
 * entries. The constructor and the OnDeserializing hook both call Initialise, so JournalEntries
 * and UnallocatedEntries start as empty sets whether the object is built in code or by the
 * serializer, which does not run constructors. Only DataMember properties are serialized, so
 * Account and Journal are not.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Reconciliation : EntityBase
    {
        #region Constructor
        public Reconciliation()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        /// <summary>
        /// Runs before any member is read, so a serialized JournalEntries or UnallocatedEntries
        /// replaces the empty set, and an absent one stays empty instead of null.
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            // Initialise Collections
            JournalEntries = new ObservableSet<JournalEntry>();
            UnallocatedEntries = new ObservableSet<UnallocatedEntry>();
        }
        #endregion
        #endregion

        #region Properties
        [DataMember]
        public long ReconciliationID { get; set; }
        [DataMember]
        public DateTime ReconciliationDate { get; set; }
        [DataMember]
        public long JournalID { get; set; }
        [DataMember]
        public long AccountID { get; set; }
        /// <summary>
        /// BankBalance and BookBalance are independent values; nothing in this class computes or
        /// compares them.
        /// </summary>
        [DataMember]
        public decimal BankBalance { get; set; }
        [DataMember]
        public decimal BookBalance { get; set; }
        [DataMember]
        public string FileStorageID { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }

        /// <summary>
        /// Not a DataMember, so after a round trip this is null even when AccountID is set.
        /// </summary>
        public virtual Account Account { get; set; }

        public virtual Journal Journal { get; set; }

        [DataMember]
        public virtual ObservableSet<JournalEntry> JournalEntries { get; set; }

        [DataMember]
        public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries { get; set; }


        #endregion
    }
}
