/*
 * Holds one notification, keyed by a Guid. It carries its name, type, source, time, a State byte
 * array and the subscriptions it goes to. DataContractSerializer writes only the [DataMember]
 * properties, so Subscriptions never travels with a serialized notification.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A notification of an event to the users subscribed to it (see Subscription).
    /// </summary>
    [DataContract]
    public class Notification : EntityBase
    {
        public Notification()
        {
            Initialise();
        }

        /// <summary>
        /// Deserialization skips the constructor, so this callback runs Initialise first. Without
        /// it, a deserialized notification would have a null Subscriptions set, because no payload
        /// member fills it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            Subscriptions = new ObservableSet<Subscription>();
        }

        [DataMember]
        public Guid NotificationID { get; set; }

        [DataMember]
        public string NotificationName { get; set; }

        [DataMember]
        public string NotificationType { get; set; }

        /// <summary>
        /// SubjectID and AutoBillingScheduleID are nullable ids with no navigation property in this
        /// class.
        /// </summary>
        [DataMember]
        public long? SubjectID { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public byte[] State { get; set; }

        /// <summary>
        /// Time is a separate value from CreatedOn, and nothing in this class sets either one.
        /// </summary>
        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public bool NonInteractive { get; set; }

        [DataMember]
        public long? AutoBillingScheduleID { get; set; }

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

        public virtual ObservableSet<Subscription> Subscriptions { get; set; }
    }
}
