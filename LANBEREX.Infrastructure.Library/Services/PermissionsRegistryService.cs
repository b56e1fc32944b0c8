/*
 * Keeps one PermissionInfo per permission name in a dictionary guarded by locking on it, and turns
 * stored permission sets into live IPermission objects. ConstructPermissions looks up each stored
 * name, builds an instance by reflection through ConstructPermission, loads its state from the
 * stored XML and, with forPrincipal, merges entries of one name with Union. Names must be
 * registered before construction, because a name registered later is skipped for any store built
 * before then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Infrastructure.Library.Services
{
    /// <summary>
    /// The permissions the modules register, by name, and the permissions built from a stored permission set
    /// (each stored permission's XML read into a new permission of its registered type; names not registered,
    /// or registered as definitions only, are left out; for a principal, the permissions of one name are joined).
    /// </summary>
    public class PermissionsRegistryService : IPermissionsRegistryService
    {
        private readonly Dictionary<string, PermissionInfo> permissions = new Dictionary<string, PermissionInfo>();

        public void RegisterPermission(string permissionName)
        {
            RegisterPermission(new PermissionInfo(permissionName, typeof(BDPrincipalPermission)));
        }

        public void RegisterPermission(PermissionInfo permissionInfo)
        {
            lock (permissions)
            {
                // A second registration of the same name replaces the first; a null name makes the
                // dictionary throw ArgumentNullException.
                permissions[permissionInfo.PermissionName] = permissionInfo;
            }
        }

        public void RegisterPermissions(IList<string> permissionNames)
        {
            // Each name is registered under its own lock, so if one fails, the names before it
            // stay registered.
            foreach (string name in permissionNames)
            {
                RegisterPermission(name);
            }
        }

        public void RegisterPermissions(IList<PermissionInfo> permissionInfoList)
        {
            foreach (PermissionInfo info in permissionInfoList)
            {
                RegisterPermission(info);
            }
        }

        public IList<PermissionInfo> FindPermissions()
        {
            lock (permissions)
            {
                // A copy taken under the lock, so callers can enumerate it while others register;
                // its order is not defined.
                return permissions.Values.ToList();
            }
        }

        public PermissionInfo GetPermission(string permissionName)
        {
            lock (permissions)
            {
                PermissionInfo info;
                return permissions.TryGetValue(permissionName, out info) ? info : null;
            }
        }

        public bool HasPermission(string permissionName)
        {
            // Also true for names registered as definitions only, which ConstructPermissions
            // skips.
            return GetPermission(permissionName) != null;
        }

        /// <summary>A new permission of the registered type: its parameterless constructor, else the one taking the name.</summary>
        public IPermission ConstructPermission(string permissionName)
        {
            PermissionInfo info = GetPermission(permissionName);
            if (info == null)
            {
                throw new ArgumentException(string.Format("The permission '{0}' is not registered.", permissionName), "permissionName");
            }
            // GetConstructor finds only a public parameterless constructor. Without one, Activator
            // needs a public constructor taking one string, or it throws MissingMethodException. A
            // type that does not implement IPermission fails at the cast.
            return info.PermissionType.GetConstructor(Type.EmptyTypes) != null
                ? (IPermission)Activator.CreateInstance(info.PermissionType)
                : (IPermission)Activator.CreateInstance(info.PermissionType, permissionName);
        }

        public IList<IPermission> ConstructPermissions(PermissionStore store)
        {
            return ConstructPermissions(store, false);
        }

        public IList<IPermission> ConstructPermissions(PermissionStore store, bool forPrincipal)
        {
            List<IPermission> result = new List<IPermission>();
            // A store whose Permissions is null gives an empty list; a null store throws.
            foreach (PermissionAggregate stored in store.Permissions ?? new PermissionAggregate[0])
            {
                PermissionInfo info = GetPermission(stored.PermissionName);
                if (info == null || info.DefinitionOnly)
                {
                    continue;
                }
                IPermission permission = ConstructPermission(stored.PermissionName);
                // Null or empty XML leaves the permission as its constructor made it.
                if (!string.IsNullOrEmpty(stored.PermissionXml))
                {
                    permission.FromXml(SecurityElement.FromString(stored.PermissionXml));
                }
                // With forPrincipal, every permission built so far is cast to
                // BDPrincipalPermission, so each type reached must be one. For example, stored A
                // (xml1), B, A (xml2) give A1∪A2 then B, and the merged entry keeps A's first
                // place. Without forPrincipal the same store gives three permissions in stored
                // order.
                int same = forPrincipal ? result.FindIndex(p => ((BDPrincipalPermission)p).PermissionName == stored.PermissionName) : -1;
                if (same >= 0)
                {
                    result[same] = result[same].Union(permission);
                }
                else
                {
                    result.Add(permission);
                }
            }
            return result;
        }
    }
}
