using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The general ledger report's data: the accounts' summaries (with their entries when shown) and the criteria in words.</summary>
    public class GeneralLedgerReportParameter
    {
        public IList<FormattedAccountSummary> AccountSummaries { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public string JournalName { get; set; }

        public string CostCentresNames { get; set; }

        public string DivisionsNames { get; set; }

        public bool ShowJournalEntries { get; set; }

        public string AccountingBasis { get; set; }

        public string AccountName { get; set; }

        public string TaxCodes { get; set; }
    }

    /// <summary>The general ledger in its plainest form: the criteria, then a line an account.</summary>
    public class GeneralLedgerReport : BusinessCoreListReport
    {
        public GeneralLedgerReport()
            : base("General Ledger", "AccountName", "CategoryName")
        {
        }

        public void SetData(GeneralLedgerReportParameter data)
        {
            Subtitle = string.Format("{0}  {1:d} - {2:d}  {3} basis  Accounts: {4}  Tax codes: {5}  Cost centres: {6}  Divisions: {7}",
                data.JournalName, data.FromDate, data.ToDate, data.AccountingBasis, data.AccountName, data.TaxCodes, data.CostCentresNames, data.DivisionsNames);
            SetRows(data.AccountSummaries, null);
        }
    }
}
