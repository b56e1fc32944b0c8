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
		Released = 5
    }
}
