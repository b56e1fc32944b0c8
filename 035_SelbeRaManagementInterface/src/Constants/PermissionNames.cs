/*
 * Holds the system administration permission key, tagged with an EnumInfo attribute carrying two
 * descriptive strings.
 */
using System;
using LANBEREX.Infrastructure.Interface;

namespace SelbeRa.Management.Interface.Constants
{
	public class PermissionNames
    {
		[EnumInfo("System Administration", "Set system administration permissions")]
		public const String SystemAdministration = "P:SystemAdministration";
    }
}
