using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Determines the period type of the General Ledger Report (GLReport).
    /// </summary>
    public enum GLReportPeriodType
    {

        /// <summary>
        /// Gets the period info for this month till today.
        /// </summary>
        [EnumInfo("Month to date")]
        MonthToDate,

        /// <summary>
        /// Gets the period info for this time last year.
        /// </summary>
        [EnumInfo("Same time last year")]
        SamePeriodLastYear,

        /// <summary>
        /// Gets the period info for year to date.
        /// </summary>
        [EnumInfo("Year to date")]
        YearToDate,

        /// <summary>
        /// Gets the period info for the last month.
        /// </summary>
        [EnumInfo("Last Month")]
        LastMonth,

        /// <summary>
        /// Custom. Both from and to dates needs to be specified.
        /// </summary>
        [EnumInfo("Custom")]
        Custom,
        // another version's names that the accounting reports (029) use, with no counterpart here
        FinancialYear,
        AllDates,
    }

    /// <summary>
    /// Represents the point in time options for a GLReport.
    /// </summary>
    public enum GLReportPointInTimeType
    {

        /// <summary>
        /// This time last month.
        /// </summary>
        [EnumInfo("This time last month")]
        ThisTimeLastMonth,

        /// <summary>
        /// This time last year.
        /// </summary>
        [EnumInfo("This time last year")]
        ThisTimeLastYear,

        /// <summary>
        /// Last month end.
        /// </summary>
        [EnumInfo("Last month end")]
        LastMonthEnd,

        /// <summary>
        /// Last year end.
        /// </summary>
        [EnumInfo("Last year end")]
        LastYearEnd,

        /// <summary>
        /// Custom. A custom point in time needs to be specified.
        /// </summary>
        [EnumInfo("Custom")]
        Custom

    }
}
