using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the default start date for dashboard.
    /// </summary>
    public enum DefaultDashboardStartDate
    {
        /// <summary>
        /// Financial Date
        /// </summary>
        [EnumInfo("Financial Date")]
        FinancialDate,

        /// <summary>
        /// Calendar Date
        /// </summary>
        [EnumInfo("Calendar Date")]
        CalendarDate
    }
}
