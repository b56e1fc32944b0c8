using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The bank reconciliation in its plainest form: the account and the date reconciled to, then the entries not yet reconciled.</summary>
    public class BankReconciliationReport : BusinessCoreListReport
    {
        public BankReconciliationReport()
            : base("Bank Reconciliation", "EntryDate", "Description", "Amount")
        {
        }

        public void SetData(FormattedReconciliationAggregate data)
        {
            Subtitle = string.Format("{0}  Last reconciled {1:d}", data.Account == null ? null : data.Account.AccountName, data.LastReconciliationDate);
            SetRows(data.UnreconciledEntries, null);
        }
    }
}
