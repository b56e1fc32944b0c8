/*
 * Defines the serializable user entity, which also acts as an ISecurityEntity. Through the
 * interface, Name reads UserName and MemberOf maps onto the class's own MemberOf set. Data members
 * carry explicit Order values that fix their position in serialized output. The constructor and
 * OnDeserializing both run Initialise, so all five navigation sets exist before use or before
 * deserialized values arrive.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Runtime.Serialization;
using System.Security.Claims;
using System.Security.Principal;
namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class User : EntityBase, ISecurityEntity
    {
        /// <summary>
        /// Explicit implementation, visible only through the interface and read-only, so the name
        /// can only be changed through UserName.
        /// </summary>
        string ISecurityEntity.Name { get { return this.UserName; } }

        /// <summary>
        /// The getter returns the class's own set, so anything added through the interface appears
        /// in the class property too.
        /// </summary>
        ICollection<GroupMembership> ISecurityEntity.MemberOf
        {
            get { return this.MemberOf; }
            // The setter copies into the existing set instead of swapping the reference, so the
            // ObservableSet object the entity holds stays the same one.
            set
            {
                // Clearing first means that afterwards the set holds only the memberships that
                // were passed in.
                this.MemberOf.Clear();
                // A null value is taken as no memberships and leaves the set empty instead of
                // failing.
                if (value != null)
                {
                    foreach (GroupMembership g in value)
                    {
                        this.MemberOf.Add(g);
                    }
                }
            }
        }

        public User()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before member values are read in, because deserialization does not call the
        /// constructor.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            this.AuditEntries = new ObservableSet<AuditEntry>();
            this.ConfigurationSettings = new ObservableSet<ConfigurationSetting>();
            this.Entities = new ObservableSet<Entity>();
            this.MemberOf = new ObservableSet<GroupMembership>();
            this.UserRoles = new ObservableSet<UserRole>();
        }

        #region Persistent Properties

        /// <summary>
        /// Order fixes each member's position in serialized output; members without Order would
        /// otherwise be placed alphabetically.
        /// </summary>
        [DataMember(Order = 1)]
        public long UserID { get; set; }

        [DataMember(Order = 2)]
        public string SID { get; set; }

        [DataMember(Order = 3)]
        public string UserName { get; set; }

        [DataMember(Order = 4)]
        public string Password { get; set; }

        [DataMember(Order = 5)]
        public byte[] Timestamp { get; set; }

        [DataMember(Order = 6)]
        public DateTime CreatedOn { get; set; }

        [DataMember(Order = 7)]
        public string CreatedBy { get; set; }

        [DataMember(Order = 8)]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember(Order = 9)]
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Inactive shares Order 19 with LastLoggedInOn, and IsSystem shares 20 with
        /// LastPasswordChangedOn; the serializer orders members with the same Order value
        /// alphabetically among themselves.
        /// </summary>
        [DataMember(Order = 19)]
        public bool Inactive { get; set; }

        [DataMember(Order = 20)]
        public bool IsSystem { get; set; }

        [DataMember(Order = 10)]
        public bool IsDeleted { get; set; }

        [DataMember(Order = 11)]
        public Guid SecurityGuid { get; set; }

        [DataMember(Order = 12)]
        public string UPN { get; set; }

        [DataMember(Order = 13)]
        public Guid UniqueID { get; set; }

        [DataMember(Order = 14)]
        public bool NoInternalAuth { get; set; }

        [DataMember(Order = 15)]
        public string TimeZoneId { get; set; }

        [DataMember(Order = 16)]
        public string ConfirmationToken { get; set; }

        [DataMember(Order = 17)]
        public int PasswordFailedAttempts { get; set; }

        [DataMember(Order = 18)]
        public DateTime? LastPasswordFailureOn { get; set; }

        [DataMember(Order = 19)]
        public DateTime? LastLoggedInOn { get; set; }

        [DataMember(Order = 20)]
        public DateTime? LastPasswordChangedOn { get; set; }
        [DataMember(Order = 21)]
        public string CultureName { get; set; }

        [DataMember(Order = 22)]
        public string ApiKey { get; set; }

        [DataMember(Order = 23)]
        public string Email { get; set; }
        [DataMember(Order = 24)]
        public int? MFAStatus { get; set; }
        [DataMember(Order = 25)]
        public string MFAEmail { get; set; }
        [DataMember(Order = 26)]
        public string MFACode { get; set; }

        [DataMember(Order = 27)]
        public DateTime? MFACodeCreatedOn { get; set; }
        [DataMember(Order = 28)]
        public int? MFACodeFailCount { get; set; }

        [DataMember(Order = 29)]
        public string EmailID { get; set; }
        /// <summary>
        /// Indicates whether the user is enabled via OAuth.
        /// </summary>
        [DataMember(Order = 30)]
        public bool OAuthEnabled { get; set; }

        #endregion

        #region Foreign Key Navigation Properties

        public virtual ObservableSet<AuditEntry> AuditEntries { get; set; }

        public virtual ObservableSet<ConfigurationSetting> ConfigurationSettings { get; set; }

        public virtual ObservableSet<Entity> Entities { get; set; }

        /// <summary>
        /// Backing set for the interface's MemberOf; the interface setter refills this instance
        /// rather than replacing it.
        /// </summary>
        public virtual ObservableSet<GroupMembership> MemberOf { get; set; }

        public virtual ObservableSet<UserRole> UserRoles { get; set; }

        #endregion
    }
}
