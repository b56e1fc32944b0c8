using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Security
{
	/// <summary>
	/// Defines matter-specific access rights.
	/// </summary>
	[Flags] 
	public enum MatterOperations
	{
		/// <summary>
		/// View access to a matter.
		/// </summary>
		[EnumInfo("View")]
		View = 0x01,

		/// <summary>
		/// Modify access to a matter.
		/// </summary>
		[EnumInfo("Modify")]
		Modify = 0x02,
	}
}
