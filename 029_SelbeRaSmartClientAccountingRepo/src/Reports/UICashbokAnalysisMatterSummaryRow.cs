/*
 * Holds one grouped row of a cashbook analysis summary, whose total adds the tax to the amount.
 */
namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UICashbokAnalysisMatterSummaryRow
    {
        public long GroupID { get; set; }

        public string GroupName { get; set; }

        public string ItemType { get; set; }

        public decimal Amount { get; set; }

        public decimal Tax { get; set; }

        public decimal Total => this.Amount + this.Tax;
    }
}
