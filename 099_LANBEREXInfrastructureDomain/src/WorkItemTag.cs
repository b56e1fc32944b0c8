/*
 * A serializable tag that belongs to one employee through EmployeeID. Its text is in Description,
 * and it has two independent flags, IsAvailable and IsActive, that nothing here ties together.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A tag an employee can put on work item entries.
    /// </summary>
    [DataContract]
    public class WorkItemTag : EntityBase
    {
        public WorkItemTag()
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
        public long WorkItemTagID { get; set; }

        [DataMember]
        public long EmployeeID { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Both flags are false on a new tag, because the constructor sets neither.
        /// </summary>
        [DataMember]
        public bool IsAvailable { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        /// <summary>
        /// Not a data member, so a deserialized tag carries EmployeeID but a null Employee.
        /// </summary>
        public virtual Employee Employee { get; set; }
    }
}
