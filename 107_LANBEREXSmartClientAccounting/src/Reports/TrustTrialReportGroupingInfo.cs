/*
 * Declares an empty EnumInfo subclass that inherits all its behaviour unchanged.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class TrustTrialReportGroupingInfo : EnumInfo
    {
    }
}
