using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Values are stored; only Rejected before drawing fails the requisition.
	/// </summary>
	public enum ChequeRequisitionStatus
	{
        /// <summary>
        /// Created
        /// </summary>
		[EnumInfo("Pending")]
		Pending = 0,
        /// <summary>
        /// Created
        /// </summary>
		[EnumInfo("Approved")]
		Approved = 1,
        /// <summary>
        /// Fail for any time if rejected before drawn
        /// </summary>
		[EnumInfo("Rejected")]
		Rejected = 2,
        /// <summary>
        /// Drawn
        /// </summary>
		[EnumInfo("Issued")]
		Issued = 3,
        /// <summary>
        /// Cancelled - cheque no requested
        /// </summary>
		[EnumInfo("Cancelled")]
		Cancelled = 4,
        /// <summary>
        /// Released - cheque no drawn
        /// </summary>
		[EnumInfo("Released")]
		Released = 5,
		// statuses of another version, which its screens test for
		Undefined = 6,
		Processing = 7,
		OnHold = 8,
		CommitAndIssue = 9,
		ClosedAll = 10,
		Deleted = 11,
		WaitingForCancle = 12,
		WaitingForIssue = 13
    }
}
