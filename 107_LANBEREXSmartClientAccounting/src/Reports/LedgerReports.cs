using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>A matter's (or supplier's) office ledger in its plainest form: the title and period, then a line an entry.</summary>
    public class LedgerReport : BusinessCoreListReport
    {
        public LedgerReport()
            : this("Ledger")
        {
        }

        protected LedgerReport(string title)
            : base(title, "EntryDate", "Description", "Amount")
        {
        }

        public void SetData(FormattedLedgerReportData data)
        {
            Subtitle = string.Format("{0}  {1}  {2}", data.ReportTitle, data.Matter == null ? null : data.Matter.DisplayName, data.PeriodDescription);
            SetRows(data.LedgerEntries, null);
        }
    }

    /// <summary>A matter's trust ledger statement.</summary>
    public class TrustLedgerStatement : LedgerReport
    {
        public TrustLedgerStatement()
            : base("Trust Statement")
        {
        }
    }

    /// <summary>A controlled money (investment) ledger: the ledger and period, then a line an entry.</summary>
    public class ControlledMoneyLedgerReport : BusinessCoreListReport
    {
        public ControlledMoneyLedgerReport()
            : base("Controlled Money Ledger", "EntryDate", "Description", "Amount")
        {
        }

        public void SetData(ControlledMoneyLedgerReportData data)
        {
            Subtitle = string.Format("{0:d} - {1:d}", data.PeriodStart, data.PeriodEnd);
            SetRows(data.LedgerEntries, null);
        }
    }

    /// <summary>The unpresented cheques at a reconciliation: the account, then a line a payment not yet through the bank.</summary>
    public class UnpresentedChequesReport : BusinessCoreListReport
    {
        public UnpresentedChequesReport()
            : base("Unpresented Cheques", "EntryDate", "Description", "Amount")
        {
        }

        public void SetData(FormattedReconciliationAggregate data)
        {
            Subtitle = data.Account == null ? null : data.Account.AccountName;
            SetRows(data.PaymentsInDoubt, null);
        }
    }

    /// <summary>A matter's staged billing plan: the matter, then a line a stage.</summary>
    public class MatterBillingPlanReport : BusinessCoreListReport
    {
        public MatterBillingPlanReport()
            : base("Billing Plan", "StageName", "Cost")
        {
        }

        public void SetData(UIMatterBillingPlanReportData data)
        {
            Subtitle = data.Matter == null ? null : data.Matter.DisplayName;
            SetRows(data.BillingPlanStages, null);
        }
    }

    /// <summary>
    /// An invoice in its plainest form: the invoice's number and matter, then a line an item; the
    /// ledger and the division's settings are taken as the invoice's other parts.
    /// </summary>
    public class InvoiceReport : BusinessCoreListReport, IInvoiceReport
    {
        public InvoiceReport()
            : base("Invoice", "Description", "Amount")
        {
        }

        public void SetData(FormattedInvoice formattedInvoice)
        {
            Subtitle = string.Format("{0}  {1}", formattedInvoice.InvoiceNumber, formattedInvoice.Matter == null ? null : formattedInvoice.Matter.DisplayName);
            SetRows(formattedInvoice.InvoiceItems.ToList(), null);
        }

        public void SetData(FormattedLedgerReportData ledgerData)
        {
            LedgerData = ledgerData;
        }

        public void SetData(LANBEREX.Accounting.Interface.Configuration.AccountingDivisionConfig divisionConfig)
        {
            DivisionConfig = divisionConfig;
        }

        public FormattedLedgerReportData LedgerData { get; private set; }

        public LANBEREX.Accounting.Interface.Configuration.AccountingDivisionConfig DivisionConfig { get; private set; }
    }
}
