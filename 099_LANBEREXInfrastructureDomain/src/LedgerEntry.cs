using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.Data.Entity.Validation;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A single debit or credit on a ledger. Validation requires a nonzero EntryType whenever the
    /// entry is being added or modified.
    /// </summary>
    [DataContract]   
    public class LedgerEntry: EntityBase, IFiresValidationEvent
    {

        /// <summary>
        /// Validates the ledger entries 
        /// </summary>
        /// <param name="entry">The entry to validate</param>
        /// <returns>A valid result or a list of errors</returns>
        public override DbEntityValidationResult Validate(System.Data.Entity.Infrastructure.DbEntityEntry entry)
        {
            var results = new List<DbValidationError>();

            //An entry type is required once the entry is changed
            if (entry.State == System.Data.Entity.EntityState.Modified || entry.State == System.Data.Entity.EntityState.Added)
            {
                // Zero is the default value of a short, so an entry whose type was never set fails
                // here instead of being saved.
                if (this.EntryType == 0)
                {
                    // The field name ties the error to the EntryType member. The message comes
                    // from the accounting error code description.
                    results.Add(new DbValidationError("EntryType", AccountingErrorCode.InvalidLedgerEntryType.GetDescription()));
                }
            }

            // An empty list means the entry is valid.
            return new DbEntityValidationResult(entry, results);
        }
       
        /// <summary>
        /// Object constructor
        /// </summary>
        public LedgerEntry()
        {
            Initialise();
        }

        /// <summary>
        /// Deserialization skips the constructor, so the child sets are created here and never
        /// start out null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {           

            // InvoiceAllocations has no DataMember attribute, so it is not serialized. After
            // deserialization it holds only the empty set created here.
            AccountingEntries = new ObservableSet<AccountingEntry>();
            InvoiceAllocations = new ObservableSet<InvoiceAllocation>();
            
        }

       
        /// <summary>
        /// Gets or sets the LedgerEntryID property value.
        /// </summary>
        [DataMember]
        public long LedgerEntryID { get; set; }

        /// <summary>
        /// Gets or sets the LedgerID property value.
        /// </summary>
        [DataMember]
        public long LedgerID { get; set; }

        /// <summary>
        /// Gets or sets the TransactionID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> TransactionID { get; set; }

        /// <summary>
        /// Gets or sets the DisbursementSetID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> DisbursementSetID { get; set; }

        /// <summary>
        /// Gets or sets the JournalEntryID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> JournalEntryID { get; set; }

        /// <summary>
        /// Gets or sets the InvoiceID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> InvoiceID { get; set; }

        /// <summary>
        /// Gets or sets the EntryDate property value.
        /// </summary>
        [DataMember]
        public System.DateTime EntryDate { get; set; }

        /// <summary>
        /// Gets or sets the IsDebit property value.
        /// </summary>
        [DataMember]
        public bool IsDebit { get; set; }

        /// <summary>
        /// Gets or sets the IsSplit property value.
        /// </summary>
        [DataMember]
        public bool IsSplit { get; set; }

        /// <summary>
        /// Gets or sets the Amount property value.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the Description property value.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the IsReversal property value.
        /// </summary>
        [DataMember]
        public bool IsReversal { get; set; }

        /// <summary>
        /// Gets or sets the IsReconciled property value.
        /// </summary>
        [DataMember]
        public bool IsReconciled { get; set; }

        /// <summary>
        /// Gets or sets the Timestamp property value.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the CreatedOn property value.
        /// </summary>
        [DataMember]
        public System.DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the CreatedBy property value.
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the LastUpdatedOn property value.
        /// </summary>
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets the LastUpdatedBy property value.
        /// </summary>
        [DataMember]
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the EntryType property value.
        /// </summary>
        [DataMember]
        public short EntryType { get; set; }

        /// <summary>
        /// Gets or sets the SourceEntryType property value.
        /// </summary>
        [DataMember]
        public short SourceEntryType { get; set; }

        /// <summary>
        /// Gets or sets the DisbursementID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> DisbursementID { get; set; }

        /// <summary>
        /// Gets or sets the UniqueID property value.
        /// </summary>
        [DataMember]
        public System.Guid UniqueID { get; set; }

        /// <summary>
        /// Gets or sets the AccountID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> AccountID { get; set; }

        /// <summary>
        /// Gets or sets the ReversesID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> ReversesID { get; set; }

        /// <summary>
        /// Gets or sets the AccountingEntries property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<AccountingEntry> AccountingEntries { get; set; }

        /// <summary>
        /// Gets or sets the Disbursement navigation property value.
        /// </summary>
        public virtual Disbursement Disbursement { get; set; }

        /// <summary>
        /// Gets or sets the DisbursementSet navigation property value.
        /// </summary>
        public virtual DisbursementSet DisbursementSet { get; set; }

        /// <summary>
        /// Gets or sets the Invoice navigation property value.
        /// </summary>
        public virtual Invoice Invoice { get; set; }

        /// <summary>
        /// Gets or sets the JournalEntry navigation property value.
        /// </summary>
        public virtual JournalEntry JournalEntry { get; set; }

        /// <summary>
        /// Gets or sets the Ledger navigation property value.
        /// </summary>
        public virtual Ledger Ledger { get; set; }

        /// <summary>
        /// Gets or sets the Account navigation property value.
        /// </summary>
        public virtual Account Account { get; set; }

        /// <summary>
        /// Gets or sets the Transaction navigation property value.
        /// </summary>
        public virtual Transaction Transaction { get; set; }

        /// <summary>
        /// Gets or sets the InvoiceAllocations property value.
        /// </summary>       
        public virtual ObservableSet<InvoiceAllocation> InvoiceAllocations { get; set; }      
        
    }

}
