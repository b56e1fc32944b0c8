/*
 * Permission name constants; EnumInfo attaches a display name and description to the
 * all-permissions entry.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Security.Constants
{
    public class PermissionNames
	{
		[EnumInfo("~All Permissions", "This permission gives access to all features of the system.")]
		public const string AllPermissions = "P:Infrastructure.Security.AllPermission";
	}
}
