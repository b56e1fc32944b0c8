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
		Cancelled = 3
	}
}
