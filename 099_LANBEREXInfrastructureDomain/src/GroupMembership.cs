/*
 * Serializable membership link that places a member in a group by GroupID. The member may be a
 * user or another group, held in the nullable UserID and MemberGroupID, while GroupID is required.
 * Initialise sets no defaults. The Group, MemberGroup and MemberUser navigation properties carry
 * no [DataMember], so only the IDs are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "GroupMembership")]
    public class GroupMembership : EntityBase
    {
        public GroupMembership()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long GroupMembershipID { get; set; }
        [DataMember]
        public Nullable<long> UserID { get; set; }
        [DataMember]
        public long GroupID { get; set; }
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
        public Nullable<long> MemberGroupID { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }

        /// <summary>
        /// Not a data member, so it is null after deserialization; rely on GroupID there.
        /// </summary>
        public virtual Group Group { get; set; }
        public virtual Group MemberGroup { get; set; }
        public virtual User MemberUser { get; set; }
    }
}
