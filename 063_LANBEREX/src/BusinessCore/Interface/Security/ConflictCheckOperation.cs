using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Security
{
	/// <summary>
	/// Defines the radio button selection indicating a conflict check.
	/// </summary>
	[Flags] 
	public enum ConflictCheckOperation
	{
		/// <summary>
		/// Result of the conflict check will include view access.
		/// </summary>
		[EnumInfo("View")]
		View = 0x01,

		/// <summary>
		/// Result of the conflict check will include modify access.
		/// </summary>
		[EnumInfo("Modify")]
		Modify = 0x02,
	}
}
