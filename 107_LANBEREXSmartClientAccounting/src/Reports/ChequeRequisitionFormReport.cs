using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The payment requisition form in its plainest form: the requisition's type, payee, amount,
    /// dates, requester and approver, and what it is for.
    /// </summary>
    public class ChequeRequisitionFormReport : BusinessCoreListReport
    {
        public ChequeRequisitionFormReport()
            : base("Payment Requisition", "RequisitionTypeName", "PayToName", "PayToAddress", "TotalAmount", "RequiredOn",
                   "RequesterName", "ApproverName", "TargetDisplayName", "Description", "Notes")
        {
        }

        public void SetData(ChequeRequisitionFormReportData data)
        {
            Subtitle = data.ChequeRequisition.ChequeRequisitionID.ToString();
            SetRows(new[] { data.ChequeRequisition }, null);
        }
    }
}
