/*
 * Defines the identity and principal that authorization checks read from the current thread.
 * BDIdentity bundles the authenticated user, group memberships, an optional employee and entity, a
 * permission store and a list of security Guids. BDPrincipal wraps that identity with a token,
 * roles and entitlements, and also keeps Assert, Deny and PermitOnly lists. BDPrincipalPermission
 * fills and clears those lists through its own methods and reads them in IsGranted. Both types are
 * data contracts whose private fields travel with serialization, and both offer GetCurrent, which
 * casts Thread.CurrentPrincipal and yields null for any other type.
 */
using Microsoft.Practices.EnterpriseLibrary.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Threading;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Security.Constants;

namespace LANBEREX.Infrastructure.Security
{
    /// <summary>
    /// The KnownType entries let the data contract serializer handle a WindowsIdentity stored in
    /// innerIdentity.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BDIdentity))]
    [KnownType(typeof(WindowsIdentity))]
    public class BDIdentity : IIdentity
    {
        [DataMember] private bool isAuthenticated;
        [DataMember] private string authenticationType;
        [DataMember] private User user;
        [DataMember] private Employee employee;
        [DataMember] private IIdentity innerIdentity;
        [DataMember] private IList<Group> groups;
        [DataMember] private Entity entity;
        [DataMember] private PermissionStore permissions;

        /// <summary>
        /// Built in the static constructor with a user named System, no groups and an empty
        /// PermissionStore; BDPrincipal.SystemPrincipal wraps it.
        /// </summary>
        public static readonly BDIdentity SystemIdentity;
        /// <summary>
        /// IsGranted compares user names to this without regard to case, so a user named admin or
        /// ADMIN passes every permission check.
        /// </summary>
        public const string DefaultAdminUserName = "Admin";
        public const string WebPortalUser = "WebPortal";
        public const string PortalApiUser = "PortalApi";
        public const string MobileAppUser = "MobileApp";
        public const string OAuthUser = "OAuthUser";

        static BDIdentity()
        {
            SystemIdentity = new BDIdentity(new User { UserName = "System" }, new  Group[0], new PermissionStore());
        }
        /// <summary>
        /// Leaves every field null and IsAuthenticated false, so Name, UserID and SecurityGuids
        /// read null.
        /// </summary>
        public BDIdentity()
        {
        }
        /// <summary>
        /// Core constructor that the others chain to. user must not be null, because its
        /// SecurityGuid is read, while null groups become an empty array. SecurityGuids lists the
        /// user's Guid first and then each group's in order, so a user in two groups yields three
        /// Guids.
        /// </summary>
        public BDIdentity(User user, Group[] groups, PermissionStore permissions) : this()
        {
            this.user = user;
            this.groups = groups ?? new Group[0];
            authenticationType = AuthenticationTypes.BuiltIn;
            isAuthenticated = true;
            SecurityGuids = (new Guid[] { user.SecurityGuid }).Concat(this.groups.Select((g) => g.SecurityGuid)).ToArray();
            this.permissions = permissions;
        }
        public BDIdentity(Entity entity, User user, Group[] groups, PermissionStore permissions) : this(user, groups, permissions)
        {
            this.entity = entity;
        }
        /// <summary>
        /// employee must not be null, since its Entity is read; the entity is taken from the
        /// employee.
        /// </summary>
        public BDIdentity(Employee employee, User user, Group[] groups, PermissionStore permissions) : this(user, groups, permissions)
        {
            this.employee = employee;
            this.entity = employee.Entity;
        }
        /// <summary>
        /// The chained constructor sets BuiltIn first, so the supplied type replaces it afterwards.
        /// </summary>
        public BDIdentity(Employee employee, User user, Group[] groups, PermissionStore permissions, string authenticationType) : this(user, groups, permissions)
        {
            this.employee = employee;
            this.entity = employee.Entity;
            this.authenticationType = authenticationType;
        }
        /// <summary>
        /// Chains first, then overwrites BuiltIn with Windows and keeps the WindowsIdentity as
        /// innerIdentity.
        /// </summary>
        public BDIdentity(Entity entity, User user, Group[] groups, WindowsIdentity identity, PermissionStore permissions) : this(entity, user, groups, permissions)
        {
            authenticationType = AuthenticationTypes.Windows;
            innerIdentity = identity;
        }
        public BDIdentity(Employee employee, User user, Group[] groups, WindowsIdentity identity, PermissionStore permissions) : this(employee, user, groups, permissions)
        {
            authenticationType = AuthenticationTypes.Windows;
            innerIdentity = identity;
        }

        public string AuthenticationType
        {
            get { return authenticationType; }
        }

        public bool IsAuthenticated
        {
            get { return isAuthenticated; }
            internal set { isAuthenticated = value; }
        }
        public string Name
        {
            get
            {
                if (user == null) return null;
                return user.UserName;
            }
        }
        [DataMember] public Guid[] SecurityGuids { get; set; }
        public long? UserID
        {
            get
            {
                if (user == null) return null;
                return user.UserID;
            }
        }
        public long? EntityID
        {
            get
            {
                if (entity == null) return null;
                return entity.EntityID;
            }
        }
        /// <summary>
        /// Falls back to Name, the user name, when no entity is attached.
        /// </summary>
        public string FullName
        {
            get
            {
                if (entity == null) return Name;
                else return entity.FullName;
            }
        }

        /// <summary>
        /// Returns a new array on each call, so changes made to it do not reach the stored groups.
        /// </summary>
        public Group[] MemberOf
        {
            get
            {
                var g = groups; if (g == null) return null;
                else return g.ToArray();
            }
        }
        public Entity Entity
        {
            get { return entity; }
        }
        public Employee Employee
        {
            get { return employee; }
            // An identity without a user ID cannot take an employee, and assigning the same
            // instance does nothing. An employee whose entity has a different UserID is refused,
            // while one without an entity is accepted and clears Entity. Assigning null clears
            // both.
            set
            {
                if (UserID == null && value != null)
                    throw new InvalidOperationException("Cannot associate an employee with an anonymous identity.");
                if (employee == value) return;
                if (value != null && value.Entity != null)
                {
                    if (value.Entity.UserID != UserID)
                        throw new InvalidOperationException("Cannot associate an employee that is associated with another user.");
                }
                entity = value == null ? null : value.Entity;
                employee = value;
            }
        }
        public User User { get { return user; } }

        public PermissionStore Permissions { get { return permissions; } }

        /// <summary>
        /// Null when the thread principal's identity is not a BDIdentity.
        /// </summary>
        public static BDIdentity GetCurrent()
        {
            return Thread.CurrentPrincipal.Identity as BDIdentity;
        }
    }

    /// <summary>
    /// String values stored in BDIdentity.AuthenticationType: constructors set BuiltIn or Windows,
    /// and the employee constructor taking a type string can set any of them.
    /// </summary>
    public class AuthenticationTypes
    {
        public const string BuiltIn = "BuiltIn";
        public const string Windows = "Windows";
        public const string API = "API";
        public const string MobileAPI = "MobileAPI";
    }

     
    [DataContract]
    [KnownType(typeof(BDPrincipalPermission))]
    public class BDPrincipal : IPrincipal
    {
        public static readonly BDPrincipal SystemPrincipal;

        [DataMember] private BDIdentity identity;
        [DataMember] private IList<Role> roles;
        /// <summary>
        /// Only BDPrincipalPermission entries take part in IsGranted; other IPermission types are
        /// filtered out there.
        /// </summary>
        [DataMember] private IList<IPermission> entitlements;
        [DataMember] private BDSecurityToken token;
        [DataMember] private string oAuthToken;
        [DataMember] private string timeZoneId;

        /// <summary>
        /// Read by BDPrincipalPermission.IsGranted after its System and Admin shortcuts. A matching
        /// deny refuses, a granted parent permits, and an active permitOnly with another name
        /// refuses. Last, entitlements and asserts of the same name are tested.
        /// </summary>
        [DataMember] private IList<BDPrincipalPermission> asserts;
        [DataMember] private IList<BDPrincipalPermission> denies;
        [DataMember] private BDPrincipalPermission permitOnly;

        static BDPrincipal()
        {
            SystemPrincipal = new BDPrincipal(BDIdentity.SystemIdentity, new BDSecurityToken(Guid.NewGuid()));
        }
        public BDPrincipal(BDIdentity identity, BDSecurityToken token) : this(identity, token, new Role[0]) { }

        public BDPrincipal(BDIdentity identity, BDSecurityToken token, IList<Role> roles) : this(identity, token, roles, new List<IPermission>()) { }

        /// <summary>
        /// Identity and token are required. Initialise runs before roles and entitlements are set,
        /// so null arguments leave empty collections rather than null.
        /// </summary>
        public BDPrincipal(BDIdentity identity, BDSecurityToken token, IList<Role> roles, IList<IPermission> entitlements)
        {
            if (identity == null)
                throw new ArgumentNullException("identity");
            if (token == null)
                throw new ArgumentNullException("token");

            this.identity = identity;
            this.token = token;
            Initialise();
            if (roles != null)
                this.roles = new System.Collections.Generic.SynchronizedCollection<Role>(new Object(), roles);
            if (entitlements != null)
                this.entitlements = new System.Collections.Generic.SynchronizedCollection<IPermission>(new Object(), entitlements);
        }
        /// <summary>
        /// Sets the local machine's time zone and creates empty synchronized collections; both the
        /// constructor and deserialization depend on it.
        /// </summary>
        private void Initialise()
        {
            TimeZoneID = TimeZoneInfo.Local.Id;
            asserts = new SynchronizedCollection<BDPrincipalPermission>();
            denies = new SynchronizedCollection<BDPrincipalPermission>();
            roles = new SynchronizedCollection<Role>();
            entitlements = new SynchronizedCollection<IPermission>();
        }
        /// <summary>
        /// The data contract serializer skips constructors, so this supplies defaults that
        /// serialized members then overwrite; fields absent from the payload keep them instead of
        /// being null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }
        public IList<Role> Roles
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<Role>(roles.ToList()); }
        }
        public IList<IPermission> Entitlements
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<IPermission>(entitlements.ToList()); }
            set { entitlements = value; }
        }
        public IIdentity Identity
        {
            get { return identity; }
        }
        /// <summary>
        /// Exact, case-sensitive match on RoleName; with no roles it returns false.
        /// </summary>
        public bool IsInRole(string role)
        {
            return roles.Any(r => r.RoleName == role);
        }
        public BDSecurityToken Token
        {
            get { return token; }
        }
        public string OAuthToken
        {
            get { return oAuthToken; }
        }
        public string TimeZoneID
        {
            get { return timeZoneId; }
            set { timeZoneId = value; }
        }

        #region Code Privilege Manipulation
        /// <summary>
        /// Called from BDPrincipalPermission.Assert. That permission's Dispose calls RevertAssert
        /// and RevertDeny, and each of these removes one matching entry.
        /// </summary>
        internal void Assert(BDPrincipalPermission permission)
        {
            asserts.Add(permission);
        }
        internal void RevertAssert(BDPrincipalPermission permission)
        {
            asserts.Remove(permission);
        }
        internal IList<BDPrincipalPermission> Assertions
        {
            get
            {
                return new SynchronizedReadOnlyCollection<BDPrincipalPermission>(new Object(), asserts);
            }
        }

        internal void Deny(BDPrincipalPermission permission)
        {
            denies.Add(permission);
        }
        internal void RevertDeny(BDPrincipalPermission permission)
        {
            denies.Remove(permission);
        }
        internal IList<BDPrincipalPermission> Denies
        {
            get { return new SynchronizedReadOnlyCollection<BDPrincipalPermission>(new object(), denies); }
        }
        /// <summary>
        /// Only one PermitOnly can be active: a second call before RevokePermitOnly throws
        /// SecurityException, and null is rejected.
        /// </summary>
        internal void PermitOnly(BDPrincipalPermission permission)
        {
            if (permission == null)
                throw new ArgumentNullException("permission");
            if (permitOnly != null)
                throw new System.Security.SecurityException("There is already an active PermitOnly for the principal.");
            permitOnly = permission;
        }

        /// <summary>
        /// BDPrincipalPermission.Dispose does not call this, so an active PermitOnly stays until it
        /// is revoked here.
        /// </summary>
        internal void RevokePermitOnly()
        {
            permitOnly = null;
        }

        internal BDPrincipalPermission OnlyPermitted
        {
            get
            {
                return permitOnly;
            }
        }
        #endregion

        /// <summary>
        /// Null when the thread principal is not a BDPrincipal; permission checks made through
        /// GetPrincipal throw instead.
        /// </summary>
        public static BDPrincipal GetCurrent()
        {
            return Thread.CurrentPrincipal as BDPrincipal;
        }
    }
}
