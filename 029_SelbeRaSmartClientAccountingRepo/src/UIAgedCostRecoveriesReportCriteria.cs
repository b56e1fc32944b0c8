/*
 * Pairs an aged WIP search criteria object with a cost recoveries grouping, so one object carries
 * both settings for the report.
 */
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report
{
    public class UIAgedCostRecoveriesReportCriteria
    {
        public AgedWIPReportCriteria SearchCriteria
        {
            get;
            set;
        }

        public AgedCostRecoveriesReportGrouping Grouping
        {
            get;
            set;
        }
    }

}
