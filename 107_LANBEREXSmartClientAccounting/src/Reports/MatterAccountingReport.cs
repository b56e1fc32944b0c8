using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The matter details (and pre-bill) report in its plainest form: its title, the matter as
    /// subtitle and a line for each timed entry of the matter (its start, title, units and total).
    /// </summary>
    public class MatterAccountingReport : BusinessCoreListReport
    {
        /// <summary>The report context's state key that carries the PrintMatterSummaryTarget.</summary>
        public const string ContextStateKey = "MatterAccountingReport.Target";

        public MatterAccountingReport()
            : base("Matter Details Report", "StartTime", "Title", "Units", "Total")
        {
        }

        public void SetData(string reportTitle, MatterAccountingReportData data)
        {
            Subtitle = data.Matter != null ? reportTitle + " " + data.Matter.MatterNumber : reportTitle;
            SetRows(data.TimedEntries, null);
        }
    }
}
