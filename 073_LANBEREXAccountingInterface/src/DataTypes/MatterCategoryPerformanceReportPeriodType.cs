using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Represent the period types applicable for the Matter Category Performance Report.
    /// </summary>
    public enum MatterCategoryPerformanceReportPeriodType
    {

        /// <summary>
        /// Year to Date
        /// </summary>
        [EnumInfo("Year to date")]
        YearToDate,

        /// <summary>
        /// Custom. Both from and to dates needs to be specified.
        /// </summary>
        [EnumInfo("Custom")]
        Custom

    }
}
