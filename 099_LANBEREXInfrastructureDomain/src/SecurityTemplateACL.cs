/*
 * SecurityTemplateACL is a data-contract entity for a named security template keyed by ACLGuid,
 * with type, description, Removable and IsDeleted flags, audit fields and a serialized
 * SecurityTemplateACLEntries collection. Initialise, called from the constructor and before
 * deserialization, sets the entries to an empty set so adding to it needs no null check.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class SecurityTemplateACL : EntityBase
    {
        #region Constructor
        public SecurityTemplateACL()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            // Initialise Collections
            SecurityTemplateACLEntries = new ObservableSet<SecurityTemplateACLEntry>();

        }
        #endregion
        #endregion

        #region Properties
        [DataMember]
        public Guid ACLGuid { get; set; }
        [DataMember]
        public string SecurityTemplateName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public bool Removable { get; set; }
        /// <summary>
        /// Only a flag; nothing in this class hides or filters a template when it is true.
        /// </summary>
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

        /// <summary>
        /// A DataMember, so a serialized template carries its full entry list, which replaces the
        /// empty set made by Initialise.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<SecurityTemplateACLEntry> SecurityTemplateACLEntries { get; set; }


        #endregion
    }
}
