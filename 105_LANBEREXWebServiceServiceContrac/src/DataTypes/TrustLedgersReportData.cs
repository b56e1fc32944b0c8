/*
 * Holds the data for a trust ledgers report: journal and account names, the period end date, cash
 * account summaries, a statutory deposit account summary, a ledger summary per matter and a
 * grouping string.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TrustLedgersReportData
    {
        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string SelectedAccountName { get; set; }

        [DataMember]
        public DateTime PeriodEnding { get; set; }

        /// <summary>
        /// Nullable, so the report can be sent without a no-activity day count.
        /// </summary>
        [DataMember]
        public int? NoActivityDays { get; set; }

        [DataMember]
        public AccountSummary[] CashAccounts { get; set; }

        [DataMember]
        public AccountSummary StatutoryDepositAccount { get; set; }

        [DataMember]
        public MatterLedgerSummary[] MatterTrustSummaries { get; set; }

        [DataMember]
        public string Grouping { get; set; }
    }
}
