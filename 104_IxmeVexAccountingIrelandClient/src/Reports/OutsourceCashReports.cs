using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The cash receipts report in its plainest form: the journal, bank account, period and totals, then a
    /// line for each receipt.
    /// </summary>
    public class OutsourceCashReceiptsReport : AccountingListReport
    {
        public OutsourceCashReceiptsReport()
            : base("Cash Receipts Report")
        {
        }

        public void SetData(CashbookReportData data, CashbookReportCriteria criteria)
        {
            Subtitle = Describe("Journal", data.JournalName, "Account", data.AccountName, "From", criteria.MinDate, "To", criteria.MaxDate,
                "Total receipts", data.TotalReceipts);
            SetRows(data, "Receipts");
        }
    }

    /// <summary>
    /// The cash payments report in its plainest form: the journal, bank account, period, grouping and
    /// totals, then a line for each payment.
    /// </summary>
    public class OutsourceCashPaymentsReport : AccountingListReport
    {
        public OutsourceCashPaymentsReport()
            : base("Cash Payments Report")
        {
        }

        public void SetData(CashbookReportData data, CashbookReportCriteria criteria, string groupBy)
        {
            Subtitle = Describe("Journal", data.JournalName, "Account", data.AccountName, "From", criteria.MinDate, "To", criteria.MaxDate,
                "Grouped by", groupBy, "Total payments", data.TotalPayments);
            SetRows(data, "Payments");
        }
    }
}
