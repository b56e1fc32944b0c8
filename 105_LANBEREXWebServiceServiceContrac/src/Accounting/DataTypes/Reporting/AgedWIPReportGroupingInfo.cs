/*
 * A grouping choice type named for the aged WIP report; it adds nothing to EnumInfo.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    public class AgedWIPReportGroupingInfo : EnumInfo
    {
    }
}
