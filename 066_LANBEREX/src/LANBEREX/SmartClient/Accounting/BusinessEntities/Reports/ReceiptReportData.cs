/*
 * Holds the title, transaction, payer entity, employee and internal-use flag a receipt report
 * binds to.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities.Reports
{
    public class ReceiptReportData
    {
        public string ReportTitle { get; set; }
        public FormattedTransaction Transaction { get; set; }
        public FormattedEntity ReceivedFrom { get; set; }
        public FormattedEmployee Employee { get; set; }
        public bool InternalUse{ get; set; }
    }
}
