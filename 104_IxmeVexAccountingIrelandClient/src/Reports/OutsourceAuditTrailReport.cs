using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>The audit trail in its plainest form: the journal and period, then a line a transaction.</summary>
    public class OutsourceAuditTrailReport : BusinessCoreListReport
    {
        public OutsourceAuditTrailReport()
            : base("Audit Trail", "TransactionDate", "ReferenceNumber", "Description", "OtherEntityName", "Amount")
        {
        }

        public void SetData(JournalReportParameter parameter, IList<FormattedTransaction> transactions)
        {
            Subtitle = string.Format("{0}  {1:d} - {2:d}", parameter.JournalName, parameter.FromDate, parameter.ToDate);
            SetRows(transactions, null);
        }
    }
}
