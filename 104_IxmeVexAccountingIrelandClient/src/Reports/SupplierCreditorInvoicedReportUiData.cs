/*
 * Turns the service's report data into a serializable UI model: a header with supplier and date
 * range, one copied row per source row, and summary rows totalled per nominal code. All work
 * happens in the constructor, so SummaryRows reflects only the rows present at construction and
 * later edits to Rows do not update it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using IxmeVex.Accounting.Ireland.Interface;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [DataContract]
    public class SupplierCreditorInvoicedReportUiData
    {
        [DataMember]
        public string DateRange { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public List<SupplierCreditorInvoicedReportUiDataRow> Rows { get; set; }
        [DataMember]
        public List<SupplierCreditorInvoicedReportUiSummaryDataRow> SummaryRows { get; set; }

        public SupplierCreditorInvoicedReportUiData(SupplierCreditorInvoicedReportData reportData)
        {
            // A null or empty supplier is shown as "All".
            Supplier = string.IsNullOrEmpty(reportData.Supplier) ? "All" : reportData.Supplier;
            DateRange = reportData.DateRange;

            Rows = new List<SupplierCreditorInvoicedReportUiDataRow>();

            // reportData.Rows must not be null; each source row is copied field by field into a
            // new UI row, keeping the source order.
            foreach (var row in reportData.Rows)
            {
                Rows.Add(new SupplierCreditorInvoicedReportUiDataRow()
                {
                    Amount = row.Amount,
                    InvoiceNumber = row.InvoiceNumber,
                    MatterNumber = row.MatterNumber,
                    Narrative = row.Narrative,
                    Total = row.Total,
                    NominalCode = row.NominalCode,
                    VAT = row.VAT,
                    InvoiceDate = row.InvoiceDate,
                    SupplierName = row.SupplierName,
                    AccountName = row.AccountName
                });
            }

            // Groups by NominalCode in order of first appearance and sums Amount, VAT and Total
            // per group; AccountName comes from the group's first row. Example: rows (4000, 100,
            // 23, 123) and (4000, 50, 11.5, 61.5) give one summary row for 4000 with 150, 34.5 and
            // 184.5. A null code forms its own group, and no rows give no summary rows.
            SummaryRows = Rows.GroupBy(x => x.NominalCode)
                .Select(x => new SupplierCreditorInvoicedReportUiSummaryDataRow()
                {
                    Amount = x.Sum(y => y.Amount),
                    NominalCode = x.Key,
                    AccountName = x.First().AccountName,
                    Total = x.Sum(y => y.Total),
                    VAT = x.Sum(y => y.VAT)
                }).ToList();
        }
    }

    /// <summary>
    /// One invoiced line of the report detail; InvoiceDate is nullable, so a row may carry no date.
    /// </summary>
    [DataContract]
    public class SupplierCreditorInvoicedReportUiDataRow
    {
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string NominalCode { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public string Narrative { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public decimal VAT { get; set; }
        [DataMember]
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Per-nominal-code totals, filled only by the constructor of
    /// SupplierCreditorInvoicedReportUiData.
    /// </summary>
    [DataContract]
    public class SupplierCreditorInvoicedReportUiSummaryDataRow
    {
        [DataMember]
        public string NominalCode { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public decimal VAT { get; set; }
        [DataMember]
        public decimal Total { get; set; }
    }
}
