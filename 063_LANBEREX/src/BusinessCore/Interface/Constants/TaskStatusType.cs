using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants of the possible task statuses
	/// </summary>
	public enum TaskStatusType
	{
		/// <summary>
		/// TaskStatusTypeInfo narrows these values to short, so they must stay within short range.
		/// </summary>
		[EnumInfo("In Progress")]
		InProgress = 0,
		[EnumInfo("Awaiting")]
		Awaiting = 1,
		[EnumInfo("On Hold")]
		OnHold = 2,
		[EnumInfo("Completed")]
		Completed = 3,
	}
}
