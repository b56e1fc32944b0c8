using System;
using System.Collections.Generic;
using System.Linq;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The invoice allocation report in its plainest form: the matter, then a line for each fee earner's share of
    /// each chosen invoice (its amount, discount and the amount after the discount).
    /// </summary>
    public class InvoiceAllocationReport : AccountingListReport
    {
        public InvoiceAllocationReport()
            : base("Invoice Allocation Report")
        {
        }

        public void SetData(InvoiceAllocationBreakdownReportData data)
        {
            Subtitle = Describe("Matter", data.MatterNumber + " " + data.MatterDescription);
            SetRows((data.Rows ?? new List<InvoiceAllocationBreakdownReportDataRow>())
                .SelectMany(invoice => (invoice.FeeEarnerRows ?? new List<InvoiceAllocationBreakdownFeeEarnerReportDataRow>())
                    .Select(share => new Line
                    {
                        InvoiceNumber = invoice.InvoiceNumber,
                        InvoiceDate = invoice.InvoiceDate,
                        InvoiceStatus = invoice.InvoiceStatus,
                        FeeEarner = share.FeeEarnerName,
                        Amount = share.Amount,
                        Discount = share.Discount,
                        AfterDiscount = share.AfterDiscount,
                    }))
                .ToList());
        }

        /// <summary>A fee earner's share of an invoice.</summary>
        public class Line
        {
            public string InvoiceNumber { get; set; }
            public DateTime InvoiceDate { get; set; }
            public string InvoiceStatus { get; set; }
            public string FeeEarner { get; set; }
            public decimal Amount { get; set; }
            public decimal Discount { get; set; }
            public decimal AfterDiscount { get; set; }
        }
    }
}
