/*
 * Data contract entity for an accounting event. Its scalar columns are serialized in a fixed
 * order, and it also holds collections of entries, adjusting events and secondary events. Both the
 * constructor and the deserialization hook run Initialise, so the three collections are non-null
 * whether the object was built in code or by DataContractSerializer. AdjustsEvent and ParentEvent
 * carry no DataMember attribute, so they are not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Represents an event (e.g. a disbursement) that is recorded by creating one or more accounting entries
    /// on ledgers in the accounting system.
    /// </summary>
    [DataContract]
    public class AccountingEvent : EntityBase
    {
        public AccountingEvent()
        {
            Initialise();
        }

        /// <summary>
        /// DataContractSerializer creates instances without running the constructor, so this hook
        /// is what creates the collections before members are read in.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            AccountingEntries = new ObservableSet<AccountingEntry>();
            AdjustedBy = new ObservableSet<AccountingEvent>();
            SecondaryEvents = new ObservableSet<AccountingEvent>();
        }

        [DataMember(Order = 1)]
        public long AccountingEventID { get; set; }
        [DataMember(Order = 2)]
        public short EventType { get; set; }
        [DataMember(Order = 3)]
        public string Description { get; set; }
        [DataMember(Order = 4)]
        public long? AdjustsEventID { get; set; }
        [DataMember(Order = 5)]
        public DateTime EventTime { get; set; }
        [DataMember(Order = 6)]
        public string EventData { get; set; }
        [DataMember(Order = 7)]
        public short EventStatus { get; set; }
        [DataMember(Order = 8)]
        public DateTime CreatedOn { get; set; }
        [DataMember(Order = 9)]
        public string CreatedBy { get; set; }
        [DataMember(Order = 10)]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember(Order = 11)]
        public string LastUpdatedBy { get; set; }
        [DataMember(Order = 12)]
        public byte[] Timestamp { get; set; }
        [DataMember(Order = 13)]
        public string EventVersion { get; set; }
        [DataMember(Order = 14)]
        public long? ParentEventID { get; set; }
        [DataMember(Order = 15)]
        public System.Guid EventGuid { get; set; }
        [DataMember(Order = 16)]
        public string Memo { get; set; }
        [DataMember(Order = 17)]
        public System.Guid UniqueID { get; set; }
        [DataMember(Order = 18)]
        public virtual ObservableSet<AccountingEntry> AccountingEntries { get; set; }
        /// <summary>
        /// Having no Order, this member is written by DataContractSerializer ahead of every ordered
        /// member rather than between AccountingEntries and SecondaryEvents.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<AccountingEvent> AdjustedBy { get; set; }
        /// <summary>
        /// These two are not data members, so a deserialized event arrives with both references
        /// null. Only the ID values in AdjustsEventID and ParentEventID travel.
        /// </summary>
        public virtual AccountingEvent AdjustsEvent { get; set; }
        public virtual AccountingEvent ParentEvent { get; set; }
        [DataMember(Order = 20)]
        public virtual ObservableSet<AccountingEvent> SecondaryEvents { get; set; }

        [DataMember(Order = 21)]
        public bool SetsDates { get; set; }
    }
}
