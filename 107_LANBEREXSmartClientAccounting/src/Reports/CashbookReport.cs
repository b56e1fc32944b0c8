/*
 * Lays out cashbook data as a list report, with a heading line of totals and one row per
 * transaction. CashbookReport shows receipts and payments together. Its two subclasses keep the
 * same columns and heading but pass the data with the name of one side only.
 */
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The cashbook in its plainest form: the account, period and balances, then a line a receipt and payment by date.</summary>
    public class CashbookReport : BusinessCoreListReport
    {
        public CashbookReport()
            : this("Cashbook")
        {
        }

        protected CashbookReport(string title)
            : base(title, "TransactionDate", "TransactionReference", "Description", "OtherEntityName", "Amount")
        {
        }

        public virtual void SetData(CashbookReportData data)
        {
            SetHeading(data);
            // A missing list counts as empty, so a period with only payments still lists them.
            // Receipts and payments are merged and sorted by date; OrderBy is stable, so on equal
            // dates the receipts stay ahead of the payments.
            SetRows((data.Receipts ?? new TransactionData[0]).Concat(data.Payments ?? new TransactionData[0]).OrderBy(t => t.TransactionDate).ToList(), null);
        }

        protected void SetHeading(CashbookReportData data)
        {
            // In the heading, {3:d} gives a short date and {5:c2} gives currency with two decimals
            // in the current culture, for example 1234.5 as $1,234.50 under en-US.
            Subtitle = string.Format("{0} {1} ({2})  {3:d} - {4:d}  Opening {5:c2}  Receipts {6:c2}  Payments {7:c2}  Closing {8:c2}",
                data.JournalName, data.AccountName, data.AccountCode, data.PeriodStart, data.PeriodEnd,
                data.OpeningBalance, data.TotalReceipts, data.TotalPayments, data.ClosingBalance);
        }
    }

    /// <summary>The cash receipts: the cashbook's receipts.</summary>
    public class CashReceiptsReport : CashbookReport
    {
        public CashReceiptsReport()
            : base("Cash Receipts")
        {
        }

        public override void SetData(CashbookReportData data)
        {
            SetHeading(data);
            // Only the member name "Receipts" is passed here, unlike the base class's merged list,
            // so payments are left out of this report's rows.
            SetRows(data, "Receipts");
        }
    }

    /// <summary>The cash payments: the cashbook's payments.</summary>
    public class CashPaymentReport : CashbookReport
    {
        public CashPaymentReport()
            : base("Cash Payments")
        {
        }

        public override void SetData(CashbookReportData data)
        {
            SetHeading(data);
            SetRows(data, "Payments");
        }
    }
}
