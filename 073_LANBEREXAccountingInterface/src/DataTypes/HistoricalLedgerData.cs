/*
 * Carries a matter's historical ledger as a data contract. It holds the matter id, a numeric
 * ledger type code and an array of entry aggregates. Each entry has a date, a debit flag, an
 * amount and a description.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class HistoricalLedgerData
    {
        [DataMember]
        public Int64 MatterID { get; set; }

        [DataMember]
        public Int16 LedgerType { get; set; }

        [DataMember]
        public HistoricalLedgerEntryAggregate[] HistoricalLedgerEntryAggregates { get; set; }
    }

    [DataContract]
    public class HistoricalLedgerEntryAggregate
    {
        [DataMember]
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Debit or credit is carried as a separate flag alongside Amount.
        /// </summary>
        [DataMember]
        public bool IsDebit { get; set; }

        [DataMember]
        public Decimal Amount { get; set; }

        [DataMember]
        public String Description { get; set; }
    }
}
