using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// The type of taxation to report the item. 
    /// </summary>
    public enum TaxReportType
    {

        /// <summary>
        /// Item is not tax reportable.
        /// </summary>
        [EnumInfo("Not Reportable")]
        NotReportable = 0,

        /// <summary>
        /// Reported as a supply.
        /// </summary>
        [EnumInfo("Supply")]
        ReportAsSupply,

        /// <summary>
        /// Reported as an acquisition.
        /// </summary>
        [EnumInfo("Acquisition")]
        ReportAsAcquisition,

        // 107's statutory transfer reports its transaction so
        [EnumInfo("Period")]
        Period
    }
}
