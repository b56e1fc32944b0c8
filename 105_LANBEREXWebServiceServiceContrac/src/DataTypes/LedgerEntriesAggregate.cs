/*
 * Groups a matter, a supplier, their ledger entries, reconciliation dates and a LedgerSummary of
 * totals and balance into one data contract.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class LedgerEntriesAggregate
    {
        [DataMember]
        public MatterSimpleAggregate Matter { get; set; }

        [DataMember]
        public Supplier Supplier { get; set; }

        [DataMember]
        public LedgerEntrySimpleAggregate[] LedgerEntries { get; set; }

        /// <summary>
        /// Each item pairs a transaction ID with the date of its reconciliation.
        /// </summary>
        [DataMember]
        public ReconciliationSimpleAggregate[] ReconciliationDates { get; set; }

        [DataMember]
        public LedgerSummary LedgerSummary { get; set; }
    }
}
