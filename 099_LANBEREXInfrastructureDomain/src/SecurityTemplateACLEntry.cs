/*
 * SecurityTemplateACLEntry is one serialized entry of a security template: the ACLGuid of its
 * template, an optional SecurityGuid, an attribute name, a Permissions number, a Granted flag and
 * audit fields. With no collections, Initialise is empty.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class SecurityTemplateACLEntry : EntityBase
    {
        #region Constructor
        public SecurityTemplateACLEntry()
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
        }

        #endregion

        #endregion

        #region Properties
        [DataMember]
        public long ACLEntryID { get; set; }
        [DataMember]
        public Guid ACLGuid { get; set; }
        [DataMember]
        public Guid? SecurityGuid { get; set; }
        [DataMember]
        public string Attribute { get; set; }
        /// <summary>
        /// Stored as a plain long; this class gives its value no meaning and does no range check.
        /// </summary>
        [DataMember]
        public long Permissions { get; set; }
        [DataMember]
        public bool Granted { get; set; }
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
        /// Kept out of the contract, so serializing a template and its entries does not lead from
        /// each entry back to the template; after deserialization only ACLGuid ties them.
        /// </summary>
        public virtual SecurityTemplateACL SecurityTemplateACL { get; set; }


        #endregion
    }
}
