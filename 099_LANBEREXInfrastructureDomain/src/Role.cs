/*
 * Role is a data-contract entity for a named role with a description, an Entitlements string,
 * audit fields and a UserRoles collection. Initialise, called from the constructor and before
 * deserialization, creates an empty UserRoles set, so it is not null after either path unless the
 * incoming data or a caller sets it to null.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Role : EntityBase
    {
        #region Constructor
        public Role()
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
            UserRoles = new ObservableSet<UserRole>();
        }
        #endregion
        #endregion

        #region Properties
        [DataMember]
        public long RoleID { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        /// <summary>
        /// Held as one free-form string; this class does not parse or check it.
        /// </summary>
        [DataMember]
        public string Entitlements { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        /// <summary>
        /// A DataMember, so sending a Role also sends all of its UserRole entries.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<UserRole> UserRoles { get; set; }
        #endregion
    }
}
