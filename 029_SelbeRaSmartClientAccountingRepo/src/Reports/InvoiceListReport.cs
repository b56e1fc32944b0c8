using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Invoice List Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each invoice.</summary>
    public class InvoiceListReport : AccountingListReport
    {
        public InvoiceListReport()
            : base("Invoice List Report")
        {
        }

        public InvoiceReportGrouping GroupBy { get; set; }

        public void SetData(InvoiceReportCriteria criteria, InvoiceReportData data)
        {
            Subtitle = Describe("Group by", GroupBy);
            SetRows(data);
        }
    }
}
