/*
 * Names a set of rate definitions with audit stamps and a unique Guid. The definitions reach the
 * set through their nullable RateSetID. Enabled and IsDeleted are independent stored flags, and
 * this class does not tie one to the other.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A named set of rate definitions.
    /// </summary>
    [DataContract]
    public class RateSet : EntityBase
    {
        public RateSet()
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
            // Creating the set here keeps RateDefinitions from being null right after construction
            // or deserialization. It is not a [DataMember], so a serialized set arrives without
            // its definitions.
            RateDefinitions = new ObservableSet<RateDefinition>();
        }

        [DataMember]
        public long RateSetID { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string SetName { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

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

        public virtual ObservableSet<RateDefinition> RateDefinitions { get; set; }
    }
}
