using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Returns a numeric natural key for a Property Type EnumInfo object
	/// </summary>
	public class PropertyTypeInfo : EnumInfo
	{
		/// <summary>
		/// Returns the numeric natural key for the EnumInfo instance
		/// </summary>
		public virtual long Value
		{
			// The boxed value must be an int exactly, or unboxing throws. The result is then
			// widened to long.
			get { return (int)InternalValue; }
		}
	}
}
