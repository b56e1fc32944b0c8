using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    /// <summary>
    /// Display metadata for an AgedDisbursementsReportGrouping value. It adds nothing to EnumInfo.
    /// </summary>
    public class AgedDisbursementsReportGroupingInfo : EnumInfo
    {
    }
}
