/*
 * Holds the title, transaction, creating employee and internal-use flag a payment note report
 * binds to.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities.Reports
{
    public class PaymentNoteReportData
    {
        public string ReportTitle { get; set; }
        public FormattedTransaction Transaction { get; set; }
        public FormattedEmployee CreatedBy { get; set; }
        public bool InternalUse{ get; set; }
    }
}
