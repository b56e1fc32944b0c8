/*
 * Defines a data-contract entity for a security group that also serves as an ISecurityEntity.
 * Through that interface it exposes GroupName as Name and its MemberOf set as the membership
 * collection. MemberOf and Members are ObservableSets of GroupMembership. The constructor and
 * OnDeserializing both call Initialise, so these sets exist even on deserialized objects, which
 * skip constructors.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Group : EntityBase, ISecurityEntity
    {
        string ISecurityEntity.Name { get { return GroupName; } }
        ICollection<GroupMembership> ISecurityEntity.MemberOf
        {
            get { return MemberOf; }
            // The setter keeps the same set instance and copies each item from value into it.
            set
            {
                // Clear runs before the null check, so assigning null leaves MemberOf empty.
                MemberOf.Clear();
                if (value != null)
                {
                    foreach (var gm in value)
                    {
                        MemberOf.Add(gm);
                    }
                }
            }
        }
        public Group()
        {
            Initialise();
        }
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }
        /// <summary>
        /// Creates new empty sets, so calling it again discards any memberships already held.
        /// </summary>
        private void Initialise()
        {
            MemberOf = new ObservableSet<GroupMembership>();
            Members = new ObservableSet<GroupMembership>();
        }

        #region Mapped Properties

        [DataMember]
        public long GroupID { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public System.Guid SecurityGuid { get; set; }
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
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public bool IsSystem { get; set; }
        #endregion

        #region Navigation Properties

        /// <summary>
        /// These sets carry no DataMember attribute, so memberships are not serialized with the
        /// group.
        /// </summary>
        public virtual ObservableSet<GroupMembership> MemberOf { get; set; }

        public virtual ObservableSet<GroupMembership> Members { get; set; }

        #endregion
    }
}
