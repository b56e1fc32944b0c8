using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The ledger transfers in their plainest form: the journal and period, then a line a transfer.</summary>
    public class LedgerTransferReport : BusinessCoreListReport
    {
        public LedgerTransferReport()
            : base("Ledger Transfers", "TransactionDate", "TransactionReference", "Description", "OtherEntityName", "Amount")
        {
        }

        public void SetData(TransactionReportCriteria criteria, CashTransactionReportData data)
        {
            Subtitle = string.Format("{0}  {1:d} - {2:d}", data.JournalName, data.PeriodStart ?? criteria.MinDate, data.PeriodEnd ?? criteria.MaxDate);
            SetRows(data, "Transactions");
        }
    }
}
