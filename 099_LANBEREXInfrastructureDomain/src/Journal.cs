/*
 * Serializable journal definition: a name, a type code, the names of several number sequences
 * (receipt, payment, deposit, ledger transfer, transaction and the CMA pair), a last-closed date,
 * and default and deleted flags. It also exposes related sets of journal accounts, disbursement
 * sets, office and trust accounting divisions, reconciliations, transactions and lodgements. None
 * of those sets is a [DataMember], so only the scalar fields are serialized. Initialise runs from
 * the constructor and before deserialization and gives seven of the sets an empty ObservableSet,
 * so code can add to them without null checks.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "Journal")]
    public class Journal : EntityBase
    {
        public Journal()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Because these sets are not data members, a deserialized Journal keeps the empty sets
        /// created here and receives no contents for them from the payload.
        /// </summary>
        private void Initialise()
        {
            DisbursementSets = new ObservableSet<DisbursementSet>();
            JournalAccounts = new ObservableSet<JournalAccount>();
            JournalAccounts1 = new ObservableSet<JournalAccount>();
            OfficeAccountingDivisions = new ObservableSet<AccountingDivision>();
            Reconciliations = new ObservableSet<Reconciliation>();
            Transactions = new ObservableSet<Transaction>();
            TrustAccountingDivisions = new ObservableSet<AccountingDivision>();
        }

        [DataMember]
        public long JournalID { get; set; }
        [DataMember]
        public string JournalName { get; set; }
        [DataMember]
        public short JournalType { get; set; }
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
        public string ReceiptSequenceName { get; set; }
        [DataMember]
        public string PaymentSequenceName { get; set; }
        /// <summary>
        /// Nullable, so a journal may have no close date at all.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> LastClosedOn { get; set; }
        [DataMember]
        public string LedgerTransferSequenceName { get; set; }
        [DataMember]
        public string TransactionSequenceName { get; set; }
        /// <summary>
        /// IsDefault and IsDeleted are independent flags; nothing here stops both being true.
        /// </summary>
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public string DepositSequenceName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string CMAReceiptSequenceName { get; set; }
        [DataMember]
        public string CMAPaymentSequenceName { get; set; }
    
        public virtual ObservableSet<DisbursementSet> DisbursementSets { get; set; }
        public virtual ObservableSet<JournalAccount> JournalAccounts { get; set; }
        public virtual ObservableSet<JournalAccount> JournalAccounts1 { get; set; }
        /// <summary>
        /// Office and trust divisions are two sets of the same AccountingDivision type, kept apart
        /// by role rather than by type.
        /// </summary>
        public virtual ObservableSet<AccountingDivision> OfficeAccountingDivisions { get; set; }
        public virtual ObservableSet<Reconciliation> Reconciliations { get; set; }
        public virtual ObservableSet<Transaction> Transactions { get; set; }
        public virtual ObservableSet<AccountingDivision> TrustAccountingDivisions { get; set; }
        public virtual ObservableSet<Lodgement> Lodgements { get; set; }
    }
}
