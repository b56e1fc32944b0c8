/*
 * Reporting periods a dashboard widget can cover, each with an EnumInfo caption. Member order
 * fixes the values 0 to 4, so reordering the members changes their numbers.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public enum WidgetPeriodOption
    {
        [EnumInfo("Financial YTD")]
        FinancialYTD,
        [EnumInfo("Last Financial Year")]
        LastFinancialYear,
        [EnumInfo("Last 12 Months")]
        Last12Months,
        [EnumInfo("Last Month")]
        LastMonth,
        [EnumInfo("This Month")]
        ThisMonth
    }
}
