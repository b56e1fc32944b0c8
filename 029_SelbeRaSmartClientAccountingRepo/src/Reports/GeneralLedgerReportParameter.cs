using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The trial balance's data: the accounts' summaries over the period, with the journals, cost centres and divisions they were taken from.</summary>
    public class GeneralLedgerReportParameter
    {
        public List<FormattedAccountSummary> AccountSummaries { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string JournalName { get; set; }
        public string CostCentresNames { get; set; }
        public string DivisionsNames { get; set; }
    }
}
