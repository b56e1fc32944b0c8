using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security.Constants;

namespace LANBEREX.Infrastructure.Security
{
    /// <summary>
    /// Checks of a resource's access list for the current user: the entries of the user, the user's groups and
    /// the built-in Employees apply; the asked permissions must all be granted and none denied.
    /// </summary>
    public static class SecurityExpressions
    {
        /// <param name="permissions">The permission bits asked for.</param>
        /// <param name="whenNoAcl">The answer for a resource without an access list.</param>
        public static Func<IAccessControlledResource, bool> HasPermissions(long permissions, bool whenNoAcl = false)
        {
            return resource =>
            {
                if (resource == null || resource.ACL == null)
                {
                    return whenNoAcl;
                }
                BDIdentity identity = BDIdentity.GetCurrent();
                Guid[] holders = (identity == null || identity.SecurityGuids == null ? new Guid[0] : identity.SecurityGuids)
                    .Concat(new[] { BuiltInSID.Employees }).ToArray();
                ResourceACLEntry[] entries = resource.ACL.ResourceACLEntries.Where(e => holders.Contains(e.SecurityGuid)).ToArray();
                long granted = entries.Where(e => e.Granted).Aggregate(0L, (bits, e) => bits | e.Permissions);
                long denied = entries.Where(e => !e.Granted).Aggregate(0L, (bits, e) => bits | e.Permissions);
                return (granted & permissions) == permissions && (denied & permissions) == 0;
            };
        }
    }
}
