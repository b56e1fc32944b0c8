/*
 * Serializable interest record that holds a type code, a date, an amount, and the source and cost
 * recovery IDs it refers to, plus audit fields. Every stored value is a [DataMember]
 * auto-property, there are no navigation properties, and Initialise, which runs on construction
 * and before deserialization, sets nothing.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "InterestEntry")]
    public class InterestEntry : EntityBase
    {
        public InterestEntry()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long InterestEntryID { get; set; }
        /// <summary>
        /// A short code with no meaning defined here; the two IDs below are non-nullable and read 0
        /// when unset.
        /// </summary>
        [DataMember]
        public short InterestType { get; set; }
        [DataMember]
        public System.DateTime Date { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public long SourceID { get; set; }
        [DataMember]
        public long CostRecoveryID { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
    }
}
