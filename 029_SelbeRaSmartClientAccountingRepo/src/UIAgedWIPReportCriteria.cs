/*
 * Pairs the aged WIP search criteria with the grouping chosen in the UI.
 */
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report
{
    public class UIAgedWIPReportCriteria
    {
        public AgedWIPReportCriteria SearchCriteria { get; set; }
        public AgedWIPReportGrouping Grouping { get; set; }
    }
}
