using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Client.Ireland.Reports
{
    /// <summary>
    /// The matter's combined (office and client) ledger in its plainest form: the matter and dates, then a
    /// line for each ledger entry with its debit and credit.
    /// </summary>
    public class ConsolidatedLedgerReport : AccountingListReport
    {
        public ConsolidatedLedgerReport()
            : this("Combined Ledger")
        {
        }

        protected ConsolidatedLedgerReport(string title)
            : base(title)
        {
        }

        public void SetData(CombinedMatterLedgerData data)
        {
            var ledger = new UICombinedMatterLedgerData(data);
            Subtitle = Describe("Matter", ledger.Matter == null ? null : ledger.Matter.MatterNumber + " " + ledger.Matter.MatterTitle,
                "From", ledger.MinDate, "To", ledger.MaxDate);
            SetRows(ledger.LedgerEntries, "LedgerEntries");
        }
    }

    /// <summary>
    /// The combined ledger as the combined ledger view shows it (its debits and credits in one balance
    /// column), in the same plainest form.
    /// </summary>
    public class ConsolidatedLedgerReportCreditDebitCombined : ConsolidatedLedgerReport
    {
        public ConsolidatedLedgerReportCreditDebitCombined()
            : base("Combined Ledger (Credits and Debits Combined)")
        {
        }
    }
}
