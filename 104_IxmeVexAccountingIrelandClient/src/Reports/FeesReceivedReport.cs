using System.Collections.Generic;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The fees received report in its plainest form: the period and grouping it was run with,
    /// then a line for each fee received.
    /// </summary>
    public class FeesReceivedReport : AccountingListReport
    {
        public FeesReceivedReport()
            : base("Fees Received")
        {
        }

        public void SetData(FeesReceivedReportData data, FeesReceivedReportCriteria criteria, string groupBy, Dictionary<long, string> clientLabels)
        {
            Subtitle = Describe("From", criteria.From.ToShortDateString(), "To", criteria.To.ToShortDateString(), "Grouped by", groupBy);
            SetRows(data, "Rows");
        }
    }
}
