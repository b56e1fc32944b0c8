using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The requisition that a printed payment requisition form is built from.</summary>
    public class ChequeRequisitionFormReportData
    {
        public UIChequeRequisition ChequeRequisition { get; set; }
    }
}
