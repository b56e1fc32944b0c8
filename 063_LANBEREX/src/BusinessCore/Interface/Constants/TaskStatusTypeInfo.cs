using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Returns a <see cref="short"/> natural key for a task status type EnumInfo object
	/// </summary>
	public class TaskStatusTypeInfo : EnumInfo
	{
		/// <summary>
		/// Returns the natural key for the EnumInfo instance
		/// </summary>
		public short Value
		{
			get { return (short)(TaskStatusType)InternalValue; }
		}
	}
}
