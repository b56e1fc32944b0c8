namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The trust interest transfer list in its plainest form: a line for each matter (its number,
    /// the period and the interest to transfer).
    /// </summary>
    public class InterestCalculationReport : AccountingListReport
    {
        public InterestCalculationReport()
            : base("Trust Interest Transfer")
        {
        }

        public void SetData(InterestCalculationReportData data)
        {
            SetRows(data, "Matters");
        }
    }
}
