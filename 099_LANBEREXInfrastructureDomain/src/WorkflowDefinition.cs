/*
 * A serializable workflow definition that holds its markup and designer layout as two strings,
 * along with a name, a description and the set of properties it uses. Initialise creates the
 * property set on construction and on deserialization. That set is not serialized, so a
 * transferred definition carries only its text and flag fields.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A workflow definition (XOML and layout) with the properties it uses.
    /// </summary>
    [DataContract]
    public class WorkflowDefinition : EntityBase
    {
        public WorkflowDefinition()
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
            Properties = new ObservableSet<Property>();
        }

        [DataMember]
        public long WorkflowDefinitionID { get; set; }

        [DataMember]
        public string WorkflowName { get; set; }

        /// <summary>
        /// WorkflowXoml and WorkflowLayout are kept as whole strings; nothing here parses or checks
        /// them, so any text, including null, can be stored.
        /// </summary>
        [DataMember]
        public string WorkflowXoml { get; set; }

        [DataMember]
        public string WorkflowLayout { get; set; }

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
        public string Description { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        public virtual ObservableSet<Property> Properties { get; set; }
    }
}
