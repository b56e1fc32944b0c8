/*
 * One access-control entry that ties a SecurityGuid to an ACL through ACLGuid, with a Permissions
 * value and a Granted flag, serialized by data contract. IsInherited and SecurityTemplateEntryID
 * are plain stored fields.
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
    public class ResourceACLEntry : EntityBase
    {
        [DataMember]
        public long ACLEntryID { get; set; }
        [DataMember]
        public System.Guid ACLGuid { get; set; }
        [DataMember]
        public System.Guid SecurityGuid { get; set; }
        [DataMember]
        public long Permissions { get; set; }
        [DataMember]
        public bool Granted { get; set; }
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
        public bool IsInherited { get; set; }
        [DataMember]
        public Nullable<long> SecurityTemplateEntryID { get; set; }

        /// <summary>
        /// OnCreated runs only here, after Initialise, so new entries start with Granted true.
        /// Deserialization calls Initialise alone, so a deserialized entry takes Granted from the
        /// data, or false when the data omits it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ResourceACLEntry() {
            this.Initialise();
			this.OnCreated();
        }

        /// <summary>
        /// Keeps the deserialization path in step with the constructor; Initialise is currently
        /// empty.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc) {
            this.Initialise();
        }

        void Initialise() {
        }
        void OnCreated() {
			this.Granted = true;
        }
        // Navigation properties
        public virtual ResourceACL ResourceACL { get; set; }
    }
}
