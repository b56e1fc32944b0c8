using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// The grouping of the fee earner collection report.
    /// </summary>
    public enum FeeEarnerCollectionReportGrouping
    {

        /// <summary>
        /// Grouped by month, then by department, then by fee earner.
        /// </summary>
        [EnumInfo("Month, then by Department, then by Fee Earner")]
        MonthThenByDepartmentThenByFeeEarner,

        /// <summary>
        /// Grouped by department, then by fee earner.
        /// </summary>
        [EnumInfo("Department, then by Fee Earner")]
        DepartmentThenByFeeEarner,

        /// <summary>
        /// Grouped by fee earner.
        /// </summary>
        [EnumInfo("Fee Earner")]
        FeeEarner
    }
}
