using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Security
{
	/// <summary>
	/// Defines division-specific access rights.
	/// </summary>
	[Flags] 
	public enum DivisionOperations
	{
		/// <summary>
		/// See matters allocated to the division.
		/// </summary>
		[EnumInfo ("View Matters", "See matters allocated to the division")]
		View = 0x01,

		/// <summary>
		/// Change matter division to or from the division.
		/// </summary>
		[EnumInfo ("Create Matters/Change Matter Divisions", "Change matter division to or from selected division")]
		Modify = 0x02,
	}
}
