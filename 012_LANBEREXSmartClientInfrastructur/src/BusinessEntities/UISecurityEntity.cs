/*
 * Wraps a user or group for display. It derives the type, the name and the user-only fields (UPN,
 * MFA e-mail and status) from the wrapped entity, and those fields are null for a group. The GUID
 * selector handed to the decorator base and the hash code both use the security GUID. Members and
 * MemberOfGroups are built from the wrapped entity's membership records on first read and then
 * cached, so later changes to those records aren't reflected. The four static entries wrap new
 * system groups that carry fixed built-in SIDs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A user or group as the security screens show it: two entities are the same when their security GUIDs are;
    /// the built-in principals (Employees, System, Web Users, User Attribute) stand as system groups.
    /// </summary>
    public class UISecurityEntity : Decorator<ISecurityEntity>
    {
        /// <summary>
        /// Each is created once per process; they wrap Group objects, so EntityType reports Group
        /// for them.
        /// </summary>
        public static readonly UISecurityEntity Employees = BuiltIn("Employees", BuiltInSID.Employees);
        public static readonly UISecurityEntity System = BuiltIn("System", BuiltInSID.System);
        public static readonly UISecurityEntity WebUsers = BuiltIn("Web Users", BuiltInSID.WebUsers);
        public static readonly UISecurityEntity UserAttribute = BuiltIn("User Attribute", BuiltInSID.UserAttribute);

        /// <summary>
        /// Null until the matching property is first read; from then on the same list is returned.
        /// </summary>
        private BindingList<UISecurityEntity> members;
        private BindingList<UISecurityEntity> memberOfGroups;

        public UISecurityEntity(ISecurityEntity inner)
            : base(inner, en => en.SecurityGuid)
        {
        }

        private static UISecurityEntity BuiltIn(string name, Guid securityGuid)
        {
            return new UISecurityEntity(new Group { GroupName = name, SecurityGuid = securityGuid, IsSystem = true });
        }

        public string Name
        {
            get { return Inner.Name; }
        }

        public Guid SecurityGuid
        {
            get { return Inner.SecurityGuid; }
        }

        public SecurityEntityType EntityType
        {
            // Anything that isn't a User, the built-in entries included, counts as a group.
            get { return Inner is User ? SecurityEntityType.User : SecurityEntityType.Group; }
        }

        public string WindowsUPN
        {
            get { return Inner is User ? ((User)Inner).UPN : null; }
        }

        public string MFAEmail
        {
            get { return Inner is User ? ((User)Inner).MFAEmail : null; }
        }

        public TMFAStatus? MFAStatus
        {
            // Null for groups; for users the status is returned as a nullable value.
            get { return Inner is User ? (TMFAStatus?)((User)Inner).MFAStatus : null; }
        }

        /// <summary>The users and groups of a group (none for a user).</summary>
        public BindingList<UISecurityEntity> Members
        {
            get
            {
                if (members == null)
                {
                    Group group = Inner as Group;
                    // Each membership record contributes its user when set, otherwise its group,
                    // and records with neither are dropped. A user, or a group with no member
                    // list, gets an empty list. Each member is wrapped in a new UISecurityEntity.
                    members = new BindingList<UISecurityEntity>(group == null || group.Members == null
                        ? new UISecurityEntity[0].ToList()
                        : group.Members.Select(gm => (ISecurityEntity)gm.MemberUser ?? gm.MemberGroup)
                            .Where(m => m != null).Select(m => new UISecurityEntity(m)).ToList());
                }
                return members;
            }
        }

        /// <summary>The groups the user or group belongs to.</summary>
        public BindingList<UISecurityEntity> MemberOfGroups
        {
            get
            {
                if (memberOfGroups == null)
                {
                    // Membership records whose Group is null are skipped, and an entity with no
                    // MemberOf list gets an empty list.
                    memberOfGroups = new BindingList<UISecurityEntity>(Inner.MemberOf == null
                        ? new UISecurityEntity[0].ToList()
                        : Inner.MemberOf.Where(gm => gm.Group != null).Select(gm => new UISecurityEntity(gm.Group)).ToList());
                }
                return memberOfGroups;
            }
        }

        public override int GetHashCode()
        {
            // Uses only the GUID, the same key passed to the base, so wrappers of the same
            // principal hash alike.
            return SecurityGuid.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
