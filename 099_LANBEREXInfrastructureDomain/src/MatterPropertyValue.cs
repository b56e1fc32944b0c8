/*
 * Holds one custom property value of a matter, keyed by MatterID and PropertyID, with the value
 * itself stored in a SqlVariant. Both the constructor and the OnDeserializing hook run Initialise,
 * so PropertyValue starts as an empty SqlVariant. Matter.SetMatterProperty relies on this when it
 * assigns PropertyValue.Value on a record it has just created.
 */
#pragma warning disable 1591

namespace LANBEREX.Infrastructure.Domain
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Interface;
	
	[DataContract]
    public class MatterPropertyValue : EntityBase, IFiresValidationEvent
    {
        [DataMember]
        public long MatterPropertyValueID { get; set; }
        [DataMember]
        public long MatterID { get; set; }
        [DataMember]
        public long PropertyID { get; set; }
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

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public MatterPropertyValue() {
            this.Initialise();
        }

        /// <summary>
        /// Deserialization skips the constructor, so this hook supplies the SqlVariant. A
        /// serialized PropertyValue, when present, is then assigned over it.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc) {
            this.Initialise();
        }

        void Initialise() {
            this.PropertyValue = new SqlVariant();
        }
        // Navigation properties
        public virtual Matter Matter { get; set; }
        public virtual Property Property { get; set; }
        [DataMember]
        public SqlVariant PropertyValue { get; set; }
    }
}
