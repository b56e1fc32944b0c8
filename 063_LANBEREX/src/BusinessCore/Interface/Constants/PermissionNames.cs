using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants for specifing the names of Permissions
	/// </summary>
	public class PermissionNames
	{
		/// <summary>
		/// General management permission name
		/// </summary>
		public const string ManagementPermission = "P:BusinessCore.ManagementPermission";

		/// <summary>
		/// Permission constants use the "P:" prefix. The EnumInfo supplies a display name and a
		/// description.
		/// </summary>
		[EnumInfo("Safe Custody", "Manage safe custodies")]
		public const string SafeCustody = "P:SafeCustody";

		[EnumInfo("General Matter Management")]
		public const string MatterManagement = "P:MatterManagement";

	}
}
