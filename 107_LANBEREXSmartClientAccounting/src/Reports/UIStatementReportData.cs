/*
 * Holds the data for a client statement report and derives its totals and aged debt from the
 * invoice and matter-summary lists. The aging properties compare each invoice date with
 * DebtorsAsAt, using the three period lengths as day boundaries, so these must be set before the
 * computed values are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;


namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class UIStatementReportData
    {
        /// <summary>
        /// Defaults age debt as of construction time with 30, 60 and 90 day boundaries, and callers
        /// may override any of them.
        /// </summary>
        public UIStatementReportData()
        {
            this.DebtorsAsAt = DateTime.Now;
            this.FirstPeriodDays = 30;
            this.SecondPeriodDays = 60;
            this.ThirdPeriodDays = 90;
        }


        public StatementCriteria Criteria { get; set; }
        public DateTime DebtorsAsAt { get; set; }

        public FormattedEntity BillingContact { get; set; }
        public FormattedClient Client { get; set; }
        public FormattedMatter Matter { get; set; }

        public List<FormattedInvoiceSummary> Invoices { get; set; }
        public List<UIMatterAccountSummary> MatterSummaries { get; set; }

        /// <summary>
        /// Adds outstanding invoice balances to office credits; like the other sums, reading it
        /// throws if Invoices or MatterSummaries is null.
        /// </summary>
        public virtual decimal? AmountDue => this.OutstandingInvoiceBalance + this.OfficeAvailableCredits;
        /// <summary>
        /// Summaries with no office credit value count as zero.
        /// </summary>
        public virtual decimal OfficeAvailableCredits => this.MatterSummaries.Sum(ms => ms.OfficeCredits ?? 0);
        public virtual decimal TotalInvoicePayable => this.Invoices.Sum(i => i.AmountPayable);
        public virtual decimal OutstandingInvoiceBalance => this.Invoices.Sum(i => i.Balance);

        public virtual int FirstPeriodDays { get; set; }
        public virtual int SecondPeriodDays { get; set; }
        public virtual int ThirdPeriodDays { get; set; }

        /// <summary>
        /// Dates are compared without their time of day; with the defaults, an invoice exactly 30
        /// days old is current and one 31 to 60 days old falls in the next bucket.
        /// </summary>
        public virtual decimal CurrentInvoiceDebt => this.Invoices.Where(i => i.InvoiceDate.Date >= this.DebtorsAsAt.AddDays(-this.FirstPeriodDays).Date).Sum(i => i.Balance);
        public virtual decimal OverThirtyDaysInvoiceDebt => this.Invoices.Where(i => i.InvoiceDate.Date < this.DebtorsAsAt.AddDays(-this.FirstPeriodDays).Date && i.InvoiceDate.Date >= this.DebtorsAsAt.AddDays(-this.SecondPeriodDays).Date).Sum(i => i.Balance);
        public virtual decimal OverSixtyDaysInvoiceDebt => this.Invoices.Where(i => i.InvoiceDate.Date < this.DebtorsAsAt.AddDays(-this.SecondPeriodDays).Date && i.InvoiceDate.Date >= this.DebtorsAsAt.AddDays(-this.ThirdPeriodDays).Date).Sum(i => i.Balance);
        /// <summary>
        /// Takes everything older than ThirdPeriodDays, so when the periods increase the four
        /// buckets cover every invoice exactly once.
        /// </summary>
        public virtual decimal OverNinetyDaysInvoiceDebt => this.Invoices.Where(i => i.InvoiceDate.Date < this.DebtorsAsAt.AddDays(-this.ThirdPeriodDays).Date).Sum(i => i.Balance);
    }
}
