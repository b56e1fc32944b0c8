using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The draft invoices report in its plainest form: the criteria it ran with, then a line for
    /// each draft invoice (date, number, client, matter, fee earner and its amounts).
    /// </summary>
    public class DraftInvoicesReport : BusinessCoreListReport
    {
        public DraftInvoicesReport()
            : base("Draft Invoices", "InvoiceDate", "InvoiceNumber", "ClientNumber", "ClientName", "MatterNumber", "MatterName",
                  "EmployeeName", "Disbursements", "CostRecovery", "FeesCreditNoteDiscounts", "VAT")
        {
        }

        public void SetData(DraftInvoiceReportData data)
        {
            Subtitle = string.Format("As at {0:d}  {1} {2} {3} {4} {5}", data.AsAt, data.FeeEarner, data.ClientName, data.MatterName, data.DepartmentName, data.Worktype);
            SetRows(data.Rows, null);
        }
    }
}
