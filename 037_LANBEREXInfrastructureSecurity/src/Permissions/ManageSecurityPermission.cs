using System;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.Infrastructure.Security.Permissions
{
    /// <summary>The right to manage users, groups, roles and access lists.</summary>
    [Serializable]
    public class ManageSecurityPermission : BDPrincipalPermission
    {
        public ManageSecurityPermission() : this(false) { }

        public ManageSecurityPermission(bool unrestricted) : base(PermissionNames.ManageSecurity, unrestricted) { }
    }
}
