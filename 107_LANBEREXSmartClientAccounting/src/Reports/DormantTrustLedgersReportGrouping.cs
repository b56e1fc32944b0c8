/*
 * Grouping choices for the dormant trust ledgers report, each with an EnumInfo caption. It has the
 * same members in the same order as TrustTrialReportGrouping.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public enum DormantTrustLedgersReportGrouping
    {
        [EnumInfo("Acting Person")]
        ActingPerson,
        [EnumInfo("Client")]
        Client,
        [EnumInfo("Matter")]
        Matter,
        [EnumInfo("Responsible Person")]
        ResponsiblePerson
    }
}
