/*
 * A serializable join row that grants one role to one user through UserID and RoleID, with audit
 * columns and a Guid. Unlike the other rows here, it has no Timestamp member. Its Role and User
 * references are not data members, so after deserialization they are null and only the two IDs
 * arrive.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Join row that assigns one role to one user.
    /// </summary>
    [DataContract]
    public class UserRole : EntityBase
    {
        public UserRole()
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
        public long UserRoleID { get; set; }

        [DataMember]
        public long UserID { get; set; }

        [DataMember]
        public long RoleID { get; set; }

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

        public virtual Role Role { get; set; }

        public virtual User User { get; set; }
    }
}
