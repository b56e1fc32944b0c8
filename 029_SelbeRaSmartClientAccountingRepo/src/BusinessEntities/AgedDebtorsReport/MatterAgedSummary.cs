/*
 * Plain data holders for an aged debtors report: each matter summary carries client and matter
 * text, a total, a credit and an array of aged debt buckets.
 */
using System;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities.AgedDebtorsReport
{
    public class MatterAgedSummary
    {
        public String MatterNumber { get; set; }
        public String ClientName { get; set; }
        public String MatterDetails { get; set; }
        public decimal Total { get; set; }
        public decimal Credit { get; set; }
        public AgedDebtSummary[] AgedDebts { get; set; } 
    }

    public class AgedDebtSummary
    {
        /// <summary>
        /// Lower age bound in days for the bucket whose Amount this is.
        /// </summary>
        public Int32 OlderThanDays { get; set; }
        public decimal Amount { get; set; }
    }
}
