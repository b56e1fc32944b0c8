using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The payment requisition list in its plainest form: a line for each requisition listed (its
    /// number, type, payee, amount, required date, requester and status).
    /// </summary>
    public class ChequeRequisitionListReport : BusinessCoreListReport
    {
        public ChequeRequisitionListReport()
            : base("Payment Requisitions", "ChequeRequisitionID", "RequisitionTypeName", "PayToName", "TotalAmount", "RequiredOn",
                   "RequesterName", "Status")
        {
        }

        public void SetData(ChequeRequisitionListReportData data)
        {
            SetRows(data.Requisitions, null);
        }
    }
}
