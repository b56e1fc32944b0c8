/*
 * Defines a data-contract entity for an event record. It holds identity, event and optional expiry
 * times, an owning user, a topic name and a string payload. It also carries audit fields, a
 * byte-array timestamp and an optional link to an Employee. The constructor and the
 * deserialization callback both call Initialise, so every instance gets the same setup.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Event : EntityBase
    {
        /// <summary>
        /// EventType is serialized but marked NotMapped, so Entity Framework stores no column for
        /// it.
        /// </summary>
        [DataMember]
        [NotMapped]
        public int EventType { get; set; }
        public Event()
        {
            Initialise();
        }
        /// <summary>
        /// DataContractSerializer does not run constructors, so this callback repeats Initialise
        /// for deserialized objects.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }
        private void Initialise()
        {
            
        }

        #region Mapped Properties

        [DataMember]
        public long EventID { get; set; }
        [DataMember]
        public System.Guid EventGUID { get; set; }
        [DataMember]
        public System.DateTime EventTime { get; set; }
        [DataMember]
        public System.DateTime? ExpiryTime { get; set; }
        [DataMember]
        public long UserID { get; set; }
        [DataMember]
        public string EventTopicName { get; set; }
        [DataMember]
        public string EventData { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        /// <summary>
        /// Nullable, so an event may have no employee and Employee then has no target.
        /// </summary>
        [DataMember]
        public long? EmployeeID { get; set; }

        #endregion

        #region Navigation Properties

        public virtual Employee Employee { get; set; }

        #endregion
    }
}
