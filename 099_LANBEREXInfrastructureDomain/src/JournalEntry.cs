/*
 * Serializable single line of a transaction against an account. It holds an amount, a tax code and
 * tax, flags for debit, adjustment, reversal and matching, an audit GUID, a memo, and optional
 * reconciliation, cost centre and division links. Initialise gives LedgerEntries an empty set on
 * construction and before deserialization. That set is not a data member, so it stays empty after
 * deserialization while the IDs carry the relations.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "JournalEntry")]
    public class JournalEntry : EntityBase
    {
        public JournalEntry()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            LedgerEntries = new ObservableSet<LedgerEntry>();
        }

        [DataMember]
        public long JournalEntryID { get; set; }
        [DataMember]
        public long AccountID { get; set; }
        [DataMember]
        public Nullable<long> ReconciliationID { get; set; }
        [DataMember]
        public long TransactionID { get; set; }
        /// <summary>
        /// Direction flag; this class sets no sign rule for Amount, so callers that total entries
        /// must apply IsDebit themselves.
        /// </summary>
        [DataMember]
        public bool IsDebit { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        /// <summary>
        /// TaxCode is a plain long here, not a nullable ID paired with a navigation property like
        /// CostCentreID or DivisionID.
        /// </summary>
        [DataMember]
        public long TaxCode { get; set; }
        [DataMember]
        public decimal Tax { get; set; }
        [DataMember]
        public bool IsAdjustment { get; set; }
        /// <summary>
        /// AuditID and UniqueID are separate GUIDs, and this class assigns neither.
        /// </summary>
        [DataMember]
        public System.Guid AuditID { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public bool IsReversal { get; set; }
        [DataMember]
        public string Memo { get; set; }
        [DataMember]
        public Nullable<long> CostCentreID { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public bool IsMatched { get; set; }
        [DataMember]
        public Nullable<long> DivisionID { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual CostCentre CostCentre { get; set; }
        /// <summary>
        /// Empty set from Initialise and not serialized; filled only by code that loads or adds
        /// ledger entries.
        /// </summary>
        public virtual ObservableSet<LedgerEntry> LedgerEntries { get; set; }
        public virtual Reconciliation Reconciliation { get; set; }
        public virtual Transaction Transaction { get; set; }
        public virtual Division Division { get; set; }
    }
}
