using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// The grouping of the Matter Category Performance report.
    /// </summary>
    public enum MatterCategoryPerformanceReportGroupBy
    {

        /// <summary>
        /// Department, then Fee Earner.
        /// </summary>
        [EnumInfo("Department, then by Fee Earner")]
        DepartmentThenByFeeEarner,

        /// <summary>
        /// Division, then Client Label.
        /// </summary>
        [EnumInfo("Division, then by Client Label")]
        DivisionThenByClientLabel,
        // another version's names that the accounting reports (029) use, with no counterpart here
        None,
    }
}
