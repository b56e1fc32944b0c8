using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.Data.Entity.Validation;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// An allocation links one ledger entry to one invoice for an amount and tax. It can be flagged
    /// for deletion in memory, and the flag is acted on only when Entity Framework validates the
    /// entity during save.
    /// </summary>
    [DataContract]
    public class InvoiceAllocation : EntityBase, IFiresValidationEvent
    {
        /// <summary>
        /// This flag is not a data member, so it is lost on serialization and is reset only by
        /// constructing a new instance.
        /// </summary>
        private bool _markedForDelete;

        /// <summary>
        /// Marks an observable entity for removal.
        /// </summary>
        public void MarkForRemove()
        {
            // Nothing is removed here. Removal happens when Validate runs, so calling this on an
            // entity that is never validated has no effect.
            _markedForDelete = true;
        }

        /// <summary>
        /// Validates the entity for allocations. 
        /// </summary>
        /// <param name="entry">The entry to validate</param>
        /// <returns>A valid result or a list of errors</returns>
        public override DbEntityValidationResult Validate(System.Data.Entity.Infrastructure.DbEntityEntry entry)
        {
            var results = new List<DbValidationError>();

            // Validate is used as the hook that turns the flag into a deletion. Validation must
            // therefore run on save, or the row stays in place.
            if (_markedForDelete)
            {               
                // Changing the entry state inside validation means the save that is in progress
                // deletes this row instead of inserting or updating it.
                entry.State = System.Data.Entity.EntityState.Deleted;                            
            }

            // The error list is always empty, so an allocation never fails validation.
            return new DbEntityValidationResult(entry, results);
        }

        /// <summary>
        /// Object constructor
        /// </summary>
        public InvoiceAllocation()
        {
            Initialise();
        }

        /// <summary>
        /// Deserialization skips the constructor, so this path must repeat Initialise for parity
        /// with newly constructed instances.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {


        }

        
        /// <summary>
        /// Gets or sets the AllocationID property value.
        /// </summary>
        [DataMember]
        public long AllocationID { get; set; }

        /// <summary>
        /// Gets or sets the LedgerEntryID property value.
        /// </summary>
        [DataMember]
        public long LedgerEntryID { get; set; }

        /// <summary>
        /// Gets or sets the InvoiceID property value.
        /// </summary>
        [DataMember]
        public long InvoiceID { get; set; }

        /// <summary>
        /// Gets or sets the AllocationType property value.
        /// </summary>
        [DataMember]
        public short AllocationType { get; set; }

        /// <summary>
        /// Gets or sets the ItemType property value.
        /// </summary>
        [DataMember]
        public short ItemType { get; set; }

        /// <summary>
        /// Gets or sets the AccountID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> AccountID { get; set; }

        /// <summary>
        /// Gets or sets the Amount property value.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the Tax property value.
        /// </summary>
        [DataMember]
        public decimal Tax { get; set; }

        /// <summary>
        /// Gets or sets the TaxCode property value.
        /// </summary>
        [DataMember]
        public long TaxCode { get; set; }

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
        /// Gets or sets the UniqueID property value.
        /// </summary>
        [DataMember]
        public System.Guid UniqueID { get; set; }

        /// <summary>
        /// Gets or sets the Invoice navigation property value.
        /// </summary>
        public virtual Invoice Invoice { get; set; }

        /// <summary>
        /// Gets or sets the LedgerEntry navigation property value.
        /// </summary>
        public virtual LedgerEntry LedgerEntry { get; set; }

    }
}
