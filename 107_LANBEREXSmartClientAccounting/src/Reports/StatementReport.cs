using System.Linq;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The client statement (and debtor notice) in its plainest form: whom it is to and the amount
    /// due, then a line for each invoice (number, date, due date, amount payable and balance); the
    /// matter summaries' sub-report lists the matters' balances when the criteria ask for them.
    /// </summary>
    public class StatementReport : BusinessCoreListReport
    {
        private readonly MatterSummaryList matterSummaries = new MatterSummaryList();

        public StatementReport()
            : base("Statement", "InvoiceNumber", "InvoiceDate", "DueDate", "AmountPayable", "Balance")
        {
            MatterSummariesReport = new XRSubreport { ReportSource = matterSummaries };
            var footer = new ReportFooterBand();
            footer.Controls.Add(MatterSummariesReport);
            Bands.Add(footer);
        }

        public XRSubreport MatterSummariesReport { get; private set; }

        public void SetClientStatementData(UIStatementReportData data)
        {
            string to = data.BillingContact != null ? data.BillingContact.DisplayName
                : data.Client != null ? data.Client.FullName
                : data.Matter != null ? data.Matter.DisplayName : string.Empty;
            Subtitle = string.Format("{0}  Amount due {1:c2}", to, data.AmountDue);
            SetRows(data, "Invoices");
            matterSummaries.SetRows(data.MatterSummaries ?? Enumerable.Empty<object>());
        }

        /// <summary>A line for each matter's account summary.</summary>
        private class MatterSummaryList : BusinessCoreListReport
        {
            public MatterSummaryList()
                : base("Matters", "FormattedMatter.DisplayName", "OfficeBalance", "TrustBalance")
            {
            }

            public void SetRows(object rows)
            {
                SetRows(rows, null);
            }
        }
    }
}
