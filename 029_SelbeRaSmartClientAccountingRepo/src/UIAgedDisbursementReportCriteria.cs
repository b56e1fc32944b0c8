/*
 * Bundles the service's aged-disbursements search criteria with a grouping value so both travel
 * together as one client-side object.
 */
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report;

namespace SelbeRa.SmartClient.Accounting.Report
{
    public class UIAgedDisbursementReportCriteria
    {
        public AgedDisbursementsReportCriteria SearchCriteria { get; set; }
        public AgedDisbursementsReportGrouping Grouping { get; set; }
    }

}
