/*
 * Declares the names of the accounting workspaces, on top of those inherited from the
 * infrastructure WorkspaceNames. Each value is identical to its field name. Because the fields are
 * const, the values are compiled into callers, so renaming a value requires those callers to be
 * rebuilt.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
        public const string SupplierDetailsWorkspace = "SupplierDetailsWorkspace";
        public const string WorkItemEntryContextWorkspace = "WorkItemEntryContextWorkspace";
        public const string BankReconciliationWorkspace = "BankReconciliationWorkspace";
        public const string PrepareDepositWorkspace = "PrepareDepositWorkspace";
        public const string PrepareChequesWorkspace = "PrepareChequesWorkspace";
        public const string IssueClientReportWorkspace = "IssueClientReportWorkspace";
        public const string AdjustInvoiceWorkspace = "AdjustInvoiceWorkspace";
        public const string OpeningBalancesWorkspace = "OpeningBalancesWorkspace";
    }
}
