/*
 * A serializable cash account entry that belongs to a journal but carries no matter, with its
 * amount in Amount and the flag IsDebit beside it. It can be tied to a reconciliation, a
 * transaction or a lodgement through three nullable keys. Each key pairs with a navigation that is
 * not serialized, so a deserialized entry carries only the keys.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// An amount received into or paid from a cash account that is not yet allocated to a matter.
    /// </summary>
    [DataContract]
    public class UnallocatedEntry : EntityBase
    {
        public UnallocatedEntry()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long UnallocatedEntryID { get; set; }

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long CashAccountID { get; set; }

        [DataMember]
        public DateTime OriginalDate { get; set; }

        /// <summary>
        /// Null means the entry belongs to no reconciliation, and TransactionID and LodgementID
        /// below follow the same rule for their own links.
        /// </summary>
        [DataMember]
        public long? ReconciliationID { get; set; }

        [DataMember]
        public bool IsDebit { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public Guid AuditID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public long? TransactionID { get; set; }

        [DataMember]
        public long? LodgementID { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Pairs this Account navigation with CashAccountID explicitly, since the property's name
        /// and its type differ.
        /// </summary>
        [ForeignKey("CashAccountID")]
        public virtual Account CashAccount { get; set; }

        public virtual Lodgement Lodgement { get; set; }

        public virtual Reconciliation Reconciliation { get; set; }

        public virtual Transaction Transaction { get; set; }
    }
}
