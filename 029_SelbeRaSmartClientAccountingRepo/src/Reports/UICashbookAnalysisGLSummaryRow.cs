/*
 * Holds one per-account row of a cashbook analysis summary, keyed by account ID and code, whose
 * total adds the tax to the amount.
 */
namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UICashbookAnalysisGLSummaryRow
    {
        public long AccountID { get; set; }

        public string AccountCode { get; set; }
        
        public string AccountName { get; set; }

        public decimal Amount { get; set; }

        public decimal Tax { get; set; }

        public decimal Total => this.Amount + this.Tax;
    }
}
