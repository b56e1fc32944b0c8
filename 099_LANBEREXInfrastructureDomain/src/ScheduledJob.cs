/*
 * Describes a scheduled job as a data-contract entity. It holds identity and naming fields, opaque
 * JobData and TriggerData strings, run settings and the result of the last run. It also acts as an
 * access-controlled resource through ACLGuid and its ACL navigation property. The constructor and
 * the OnDeserializing hook both call Initialise, which does nothing at present.
 */
#pragma warning disable 1591

namespace LANBEREX.Infrastructure.Domain
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Interface;
	
	/// <summary>
	/// ScheduledJobID is a Guid assigned by the caller, not a numeric key like the other entities
	/// here.
	/// </summary>
	[DataContract]
    public class ScheduledJob : EntityBase, IAccessControlledResource
    {
        [DataMember]
        public System.Guid ScheduledJobID { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public short JobCategory { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string JobData { get; set; }
        [DataMember]
        public string TriggerData { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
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
        /// <summary>
        /// ACLGuid is nullable, so a job can exist without an access-control list.
        /// </summary>
        [DataMember]
        public Nullable<System.Guid> ACLGuid { get; set; }
        [DataMember]
        public long RunAsUserID { get; set; }
        [DataMember]
        public Nullable<System.Guid> NotifySID { get; set; }
        [DataMember]
        public Nullable<System.DateTime> LastRunOn { get; set; }
        [DataMember]
        public bool Succeeded { get; set; }
        [DataMember]
        public string ResultMessage { get; set; }
        [DataMember]
        public Nullable<System.DateTime> LastCompletedOn { get; set; }
        /// <summary>
        /// NextRunTime, StartAt, EndAt and RepeatCount are nullable and may stay unset. This class
        /// does not compute any of them.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> NextRunTime { get; set; }
        [DataMember]
        public Nullable<System.DateTime> StartAt { get; set; }
        [DataMember]
        public Nullable<System.DateTime> EndAt { get; set; }
        [DataMember]
        public Nullable<int> RepeatCount { get; set; }
        [DataMember]
        public bool ExecutesOnUI { get; set; }
        [DataMember]
        public bool Suspended { get; set; }
        [DataMember]
        public bool NonInteractive { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }

        /// <summary>
        /// Names the job by its Guid in the default hyphenated format, not by JobName or Title, so
        /// the name does not change on rename.
        /// </summary>
        string IAccessControlledResource.ResourceName
        {
            get { return string.Format("Scheduled Job {0}", ScheduledJobID); }
        }

        /// <summary>
        /// The suppression follows the same constructor pattern as the other entities, even though
        /// Initialise is empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ScheduledJob() {
            this.Initialise();
        }

        /// <summary>
        /// Gives deserialized jobs the same initialisation step that the constructor gives new
        /// ones.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc) {
            this.Initialise();
        }

        void Initialise() {
        }
        // Navigation properties
        public virtual ResourceACL ACL { get; set; }
    }
}
