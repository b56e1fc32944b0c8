using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// The type of employee that the responsible person proportion of a fee should be allocated to when that fee is finalized.
    /// </summary>
    public enum FeeAllocationRecipient
    {

        /// <summary>
        /// Responsible Person.
        /// </summary>
        [EnumInfo("Responsible Person")]
        ResponsiblePerson,

        /// <summary>
        /// Acting Person.
        /// </summary>
        [EnumInfo("Acting Person")]
        ActingPerson,

        /// <summary>
        /// Fee Earners.
        /// </summary>
        [EnumInfo("All Fee Earners on Pro Rata Basis")]
        AllFeeEarners,

        /// <summary>
        /// Fees are not to be allocated.        
        /// </summary>
        [EnumInfo("Don't Allocate Fees")]
        DontAllocateFees,
        MatterResponsibleAndActing
    }
}
