using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The trust ledger summary (trial balance) in its plainest form: the journal and balances, then a line a matter's trust ledger.</summary>
    public class TrustLedgersReport : BusinessCoreListReport
    {
        public TrustLedgersReport()
            : this("Trust Ledger Summary")
        {
        }

        protected TrustLedgersReport(string title)
            : base(title, "MatterNumber", "MatterTitle", "ClientName", "LedgerBalance", "LastEntryDate")
        {
        }

        /// <summary>The grouping (a name of <see cref="TrustTrialReportGrouping"/>), set before the data.</summary>
        public string Grouping { get; set; }

        public void SetData(FormattedTrustLedgersReportData data)
        {
            TrustTrialReportGrouping grouping;
            if (System.Enum.TryParse(Grouping, out grouping))
                GroupBy(grouping == TrustTrialReportGrouping.Client ? "ClientName"
                    : grouping == TrustTrialReportGrouping.Matter ? "MatterNumber" : grouping.ToString());
            Subtitle = string.Format("{0}  Period ending {1:d}  Trust account {2:c2}  Statutory deposit {3:c2}",
                data.JournalName, data.PeriodEnding, data.TrustAccountBalance, data.StatutoryDepositBalance);
            SetRows(data.Inner.MatterTrustSummaries.Select(ms => new FormattedMatterLedgerSummary(ms)).ToList(), null);
        }
    }

    /// <summary>
    /// The dormant trust ledgers: the ledgers with no activity for the chosen days, grouped as
    /// chosen (a name of <see cref="DormantTrustLedgersReportGrouping"/>).
    /// </summary>
    public class DormantTrustLedgersReport : BusinessCoreListReport
    {
        public DormantTrustLedgersReport()
            : base("Dormant Trust Ledgers", "MatterNumber", "MatterTitle", "ClientName", "LedgerBalance", "LastEntryDate")
        {
        }

        /// <summary>The grouping, set before the data.</summary>
        public string Grouping { get; set; }

        public void SetData(FormattedTrustLedgersReportData data)
        {
            var reportData = new UIDormantTrustLedgersReportData(data) { GroupBy = Grouping };
            DormantTrustLedgersReportGrouping grouping;
            if (System.Enum.TryParse(Grouping, out grouping))
                GroupBy(grouping == DormantTrustLedgersReportGrouping.Client ? "ClientName"
                    : grouping == DormantTrustLedgersReportGrouping.Matter ? "MatterNumber" : grouping.ToString());
            Subtitle = string.Format("{0}  Period ending {1:d}  No activity for {2} days", data.JournalName, data.PeriodEnding, data.NoActivityDays);
            SetRows(reportData.TrustLedger, null);
        }
    }
}
