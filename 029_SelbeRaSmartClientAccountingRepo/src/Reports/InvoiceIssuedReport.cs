using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Invoice Issued Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each invoice.</summary>
    public class InvoiceIssuedReport : AccountingListReport
    {
        public InvoiceIssuedReport()
            : base("Invoice Issued Report")
        {
        }

        public MatterLevelReportGrouping GroupBy { get; set; }

        public void SetData(UIInvoiceLedgerReportData data)
        {
            Subtitle = Describe("Group by", GroupBy);
            SetRows(data);
        }
    }
}
