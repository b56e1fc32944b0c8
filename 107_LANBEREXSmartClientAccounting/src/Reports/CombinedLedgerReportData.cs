/*
 * Holds the data for a combined ledger report: one matter, its account summary and a list of
 * entries, each pairing a formatted ledger entry with optional disbursements, debtors and trust
 * amounts.
 */
namespace LANBEREX.SmartClient.Accounting.Reports
{
    #region Using Directives

    using System.Collections.Generic;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

    #endregion //Using Directives

    public class CombinedLedgerReportData
    {
       
        /// <summary>
        /// Matter
        /// </summary>
        public FormattedMatter Matter { get; set; }
        public UIMatterAccountSummary AccountSummary { get; set; }
        public List<CombinedLedgerEntryData> combinedLedgerEntryData { get; set; }


    }
    public class CombinedLedgerEntryData
    {
        public CombinedLedgerEntryData()
        {
            // Starts all three amounts as null rather than zero, so an unset amount can be told
            // apart from a zero one.
            Disbursements = Debtors = Trust = null;
        }
        public FormattedLedgerEntry LedgerEntry { get; set; }
        public decimal? Disbursements { get; set; }
        public decimal? Debtors { get; set; }
        public decimal? Trust { get; set; }

    }
}
