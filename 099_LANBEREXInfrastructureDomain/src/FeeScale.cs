/*
 * Serializable fee scale with a name, a definition and effective-from text that owns a set of
 * TaskTypeFeeScale links. Initialise creates that set from both the constructor and the
 * pre-deserialization callback, so it is not null on a new or deserialized object. Because the set
 * is a [DataMember], its contents also travel in the payload and replace the empty set when
 * present.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "FeeScale")]
    public class FeeScale : EntityBase
    {
        public FeeScale()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before members are read, since the serializer skips the constructor.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            TaskTypeFeeScales = new ObservableSet<TaskTypeFeeScale>();
        }

        [DataMember]
        public long FeeScaleID { get; set; }
        [DataMember]
        public string ScaleName { get; set; }
        [DataMember]
        public string Definition { get; set; }
        /// <summary>
        /// A string, not a date, so any comparison on it is textual unless callers parse it.
        /// </summary>
        [DataMember]
        public string EffectiveFrom { get; set; }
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
    
        [DataMember]
        public virtual ObservableSet<TaskTypeFeeScale> TaskTypeFeeScales { get; set; }
    }
}
