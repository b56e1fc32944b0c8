using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represent the type of interest that can be associated with interest records.
    /// </summary>
    public enum InterestType
    {

        /// <summary>
        /// Billable Disbursement Interest.
        /// </summary>
        [EnumInfo("Billable Disbursement")]
        BillableDisbursement,

        /// <summary>
        /// Trust Interest.
        /// </summary>
        [EnumInfo("Trust", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustAccount")]
        Trust,
        Compound
    }
}
