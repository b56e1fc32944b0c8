using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Returns a <see cref="short"/> natural key for a matter status type EnumInfo object
	/// </summary>
	[Serializable()]
	public class MatterStatusTypeInfo : EnumInfo
	{
		/// <summary>
		/// Returns the natural key for the EnumInfo instance
		/// </summary>
		public short Value
		{
			// The boxed value must be a MatterStatusType or an int, or unboxing throws. The
			// statuses run 0 to 3, so they fit in a short.
			get { return (short)(MatterStatusType)InternalValue; }
		}
	}
}
