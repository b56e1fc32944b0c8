using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using GeneralLedgerReportParameter = LANBEREX.SmartClient.Accounting.Reports.GeneralLedgerReportParameter;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Trial Balance Report in its plainest form (see <see cref="AccountingListReport"/>): the trial balance: a line for each account's summary over the period.</summary>
    public class TrialBalanceReport : AccountingListReport
    {
        public TrialBalanceReport()
            : base("Trial Balance Report")
        {
        }

        public GeneralLedgerReportGrouping Grouping { get; set; }

        public void SetData(GeneralLedgerReportParameter data)
        {
            Subtitle = Describe("Journals", data.JournalName, "Period", string.Format("{0:d} to {1:d}", data.FromDate, data.ToDate), "Grouping", Grouping);
            SetRows(data);
        }
    }
}
