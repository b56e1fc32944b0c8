/*
 * A serializable link row that joins one task type to one item of a fee scale. The fee scale is
 * identified by a numeric key and its item by a string key. Initialise is empty, but the
 * constructor and the deserializing callback both still call it.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Links a task type to an item of a fee scale.
    /// </summary>
    [DataContract]
    public class TaskTypeFeeScale : EntityBase
    {
        public TaskTypeFeeScale()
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
        public long TaskTypeFeeScaleID { get; set; }

        [DataMember]
        public long FeeScaleID { get; set; }

        [DataMember]
        public string FeeScaleItemID { get; set; }

        [DataMember]
        public long TaskTypeID { get; set; }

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
        /// Navigations are not data members, so a deserialized link arrives with both references
        /// null and only the ID columns filled.
        /// </summary>
        public virtual FeeScale FeeScale { get; set; }

        public virtual TaskType TaskType { get; set; }
    }
}
