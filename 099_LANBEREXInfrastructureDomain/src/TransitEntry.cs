/*
 * A serializable record of one amount held in transit, keyed by its own ID and tied to a matter
 * through MatterID. Initialise runs on construction and on deserialization but sets nothing, and
 * the Matter reference is not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// An amount of transit money recorded against a matter.
    /// </summary>
    [DataContract]
    public class TransitEntry : EntityBase
    {
        public TransitEntry()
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
        public long TransitEntryID { get; set; }

        [DataMember]
        public long MatterID { get; set; }

        /// <summary>
        /// Not nullable, so an entry always carries an amount, and that amount is zero when none
        /// was set.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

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

        public virtual Matter Matter { get; set; }
    }
}
