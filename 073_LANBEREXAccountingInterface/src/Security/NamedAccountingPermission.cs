/*
 * Pairs any given permission name with a new AccountingPermission, adding no flags, set logic or
 * XML of its own.
 */
using System;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    [Serializable]
    public sealed class NamedAccountingPermission : BDPrincipalPermission
    {
        public NamedAccountingPermission(string permissionName) : base(permissionName, new AccountingPermission()) { }
    }
}
