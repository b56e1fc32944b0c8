/*
 * Serializable band that gives an interest rate applying from a threshold amount, optionally from
 * an effective date, for a target type code. It has no relations and no computed members.
 * Initialise runs from the constructor and before deserialization but sets no defaults.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "InterestRateBand")]
    public class InterestRateBand : EntityBase
    {
        public InterestRateBand()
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
        public long InterestRateBandID { get; set; }
        [DataMember]
        public decimal InterestRate { get; set; }
        [DataMember]
        public decimal FromAmount { get; set; }
        /// <summary>
        /// Nullable, so a band may have no start date; code that picks a band must decide how an
        /// undated band compares with dated ones.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> EffectiveFrom { get; set; }
        [DataMember]
        public short TargetType { get; set; }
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
