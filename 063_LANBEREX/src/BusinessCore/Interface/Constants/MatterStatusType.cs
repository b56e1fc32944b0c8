using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants of the possible matter statuses
	/// </summary>
	public enum MatterStatusType : int
	{
		/// <summary>
		/// Matter is open.
		/// </summary>
		[EnumInfo("In Progress")]
		InProgress = 0,
		/// <summary>
		/// These numeric values are the stored keys. MatterStatusTypeInfo narrows them to short.
		/// </summary>
		[EnumInfo("On hold")]
		OnHold = 1,
		[EnumInfo("Completed")]
		Completed = 2,
		[EnumInfo("Not Proceeding")]
		NotProceeding = 3,
		// another version's statuses that 107's time entry list presenter names, with no counterpart here:
		// no new entries are recorded against a closed or destroyed matter
		[EnumInfo("Closed")]
		Closed = 4,
		[EnumInfo("Destroyed")]
		Destroyed = 5,
	}
}
