using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The professional indemnity insurance fees analysis in its plainest form: the period, division,
    /// journal and grouping, then a line for each group's clients, matters, invoices and fees.
    /// </summary>
    public class PIFeesAnalysisReport : AccountingListReport
    {
        public PIFeesAnalysisReport()
            : base("Professional Indemnity Insurance Fees Analysis")
        {
        }

        public void SetData(PIFeesAnalysisReportData data, PIFeesAnalysisReportCriteria criteria)
        {
            Subtitle = Describe("From", data.Period.Min.ToShortDateString(), "To", data.Period.Max.ToShortDateString(),
                "Division", data.DivisionName, "Journal", data.JournalName, "Grouped by", criteria.GroupByType);
            SetRows(data, "Rows");
        }
    }
}
