/*
 * A serializable join row that pairs one label with one transaction through LabelID and
 * TransactionID, plus audit columns. Its constructor and deserializing callback both call
 * Initialise, which sets nothing.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Join row that assigns one label to one transaction.
    /// </summary>
    [DataContract]
    public class TransactionLabel : EntityBase
    {
        public TransactionLabel()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long TransactionLabelID { get; set; }

        [DataMember]
        public long LabelID { get; set; }

        [DataMember]
        public long TransactionID { get; set; }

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
        /// The Label and Transaction references are not serialized, so a deserialized row carries
        /// only the two IDs and these read null.
        /// </summary>
        public virtual Label Label { get; set; }

        public virtual Transaction Transaction { get; set; }
    }
}
