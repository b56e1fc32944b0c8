using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The controlled (or investment) money listing in its plainest form: a line a ledger with its balance.</summary>
    public class ControlledMoneyListingReport : BusinessCoreListReport
    {
        public ControlledMoneyListingReport()
            : base("Controlled Money Listing", "MatterNumber", "ClientName", "AccountName", "FinancialInstitution", "AccountNumber", "Balance")
        {
        }

        public void SetData(ControlledMoneyLedgersReportData data)
        {
            Subtitle = data.Criteria == null ? data.Labels : string.Format("Period ending {0:d}  {1}", data.Criteria.PeriodEnding, data.Labels);
            SetRows(data, "Ledgers");
        }
    }

    /// <summary>The investment control report in its plainest form: a line a ledger's entry, by ledger.</summary>
    public class InvestmentControlReport : BusinessCoreListReport
    {
        public InvestmentControlReport()
            : base("Investment Control", "Ledger.MatterNumber", "Ledger.AccountName", "Ledger.Balance")
        {
        }

        public void SetData(UIInvestmentControlReportData data)
        {
            Subtitle = string.Format("{0:d} - {1:d}  {2}", data.PeriodStart, data.PeriodEnd, data.TransactionLabels);
            SetRows(data, "Ledgers");
        }
    }
}
