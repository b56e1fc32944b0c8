using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Explicit values, likely stored; do not renumber.
	/// </summary>
	public enum ApprovalStatus
	{
		[EnumInfo("Pending")]
		Pending = 0,
		[EnumInfo("Approved")]
		Approved = 1,
		[EnumInfo("Rejected")]
		Rejected = 2,
		[EnumInfo("Cancelled")]
		Cancelled = 3,
		// the approval notification (107's ApprovalNotificationUIControllerFactory) opens a task of any other status
		[EnumInfo("None")]
		None = 4
	}
}
