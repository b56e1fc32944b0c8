using System.ComponentModel;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The requisitions that a printed payment requisition list shows.</summary>
    public class ChequeRequisitionListReportData
    {
        public BindingList<UIChequeRequisition> Requisitions { get; set; }
    }
}
