using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Represent the period types applicable for the Fee Earner Review Report.
    /// </summary>
    public enum FeeEarnerReviewReportPeriodType
    {

        /// <summary>
        /// Month to Date
        /// </summary>
        [EnumInfo("Month to date")]
        MonthToDate,

        /// <summary>
        /// Custom. Both from and to dates needs to be specified.
        /// </summary>
        [EnumInfo("Custom")]
        Custom
    }
}
