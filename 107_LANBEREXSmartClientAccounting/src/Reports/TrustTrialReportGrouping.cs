/*
 * Grouping choices for the trust trial report, with EnumInfo captions that match
 * DormantTrustLedgersReportGrouping member for member.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public enum TrustTrialReportGrouping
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
