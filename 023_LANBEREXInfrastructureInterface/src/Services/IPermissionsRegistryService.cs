using System.Collections.Generic;
using System.Security;

namespace LANBEREX.Infrastructure.Interface.Services
{
    /// <summary>
    /// Represents an architecture specific way to manage security.
    /// 
    /// At runtime, each permission within the application needs to be translatable to
    /// and from its .NET permission string equivalent. 
    /// 
    /// e.g. what arCustomerRecordSecurity is the equivalent of
    /// what LANBEREX.Permissions.Security/CustomerRecordSecurity is.
    /// </summary>
    public interface IPermissionsRegistryService
    {
        #region Registration Methods
        
        /// <summary>
        /// Registers a permission by its name alone.
        /// </summary>
        void RegisterPermission(string permissionName);

        void RegisterPermission(PermissionInfo permissionInfo);

        void RegisterPermissions(IList<string> permissionNames);

        /// <summary>
        /// Registers a batch of permissions in one call, described fully.
        /// </summary>
        void RegisterPermissions(IList<PermissionInfo> permissionInfoList);
        #endregion

        #region Finding/Querying/ConstructingPermissions
        
        IList<PermissionInfo> FindPermissions();

        PermissionInfo GetPermission(string permissionName);

        /// <summary>
        /// Tells whether a permission with this name has been registered.
        /// </summary>
        bool HasPermission(string permissionName);

        /// <summary>
        /// Builds the runtime permission object for a registered name.
        /// </summary>
        IPermission ConstructPermission(string permissionName);

        IList<IPermission> ConstructPermissions(PermissionStore store);

        /// <summary>
        /// The forPrincipal flag selects whether the permissions are built for a principal.
        /// </summary>
        IList<IPermission> ConstructPermissions(PermissionStore store, bool forPrincipal);
        #endregion
    }
}
