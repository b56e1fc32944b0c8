using IxmeVex.Accounting.Ireland.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The supplier creditors invoiced report in its plainest form: the period and supplier, then a line a
    /// supplier invoice.
    /// </summary>
    public class OutsourceSupplierCreditorInvoicedReport : AccountingListReport
    {
        public OutsourceSupplierCreditorInvoicedReport()
            : base("Supplier Creditors Invoiced")
        {
        }

        public void SetData(DisbursementsReportCriteria criteria, SupplierCreditorInvoicedReportData reportData)
        {
            var data = new SupplierCreditorInvoicedReportUiData(reportData);
            Subtitle = Describe("Period", data.DateRange, "Supplier", data.Supplier);
            SetRows(data, "Rows");
        }
    }

    /// <summary>
    /// The supplier creditors paid report in its plainest form: the period and supplier, then a line a paid
    /// supplier invoice.
    /// </summary>
    public class OutsourceSupplierCreditorPaidReport : AccountingListReport
    {
        public OutsourceSupplierCreditorPaidReport()
            : base("Supplier Creditors Paid")
        {
        }

        public void SetData(DisbursementsReportCriteria criteria, SupplierCreditorPaidReportData reportData)
        {
            var data = new SupplierCreditorPaidReportUiData(reportData);
            Subtitle = Describe("Period", data.DateRange, "Supplier", data.Supplier);
            SetRows(data, "Rows");
        }
    }
}
