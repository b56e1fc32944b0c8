/*
 * Keeps a set of disbursements together with its ledger entries, and derives money figures and a
 * payment status from them. Balance and the two dated balance methods sum ledger entries, with
 * credits counted positive and debits negative. The stored TotalAmount and TotalTax are recomputed
 * from the disbursement items. Validate runs on an added or modified entry: it rejects a set
 * holding a joint-and-several disbursement, then refreshes the totals and the status, so saved
 * rows carry current figures. Both collections are created by the constructor and again before
 * deserialization, and every calculation reads them, so they must not be null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class DisbursementSet : EntityBase
    {
        /// <summary>
        /// The disbursement type that a set may not hold (see Validate); the other types are those of
        /// LANBEREX.Accounting.Interface.Constants.DisbursementType (1 to 4).
        /// </summary>
        public enum DisbursementType : short
        {
            JointAndSeveral = 5
        }

        /// <summary>
        /// The private backing fields are the serialized members for the totals (order 10 and 11),
        /// so deserialization writes them directly, without the setters' change notifications.
        /// </summary>
        [DataMember(Order = 10)]
        private decimal _TotalAmount;
        /// <summary>
        /// Re-entry guards for UpdateTotalAmount and UpdateTotalTax. Each is set for one
        /// calculation and cleared in a finally block, so an exception cannot leave it stuck on.
        /// </summary>
        private bool calculatingTotalAmount;
        private bool calculatingTotalTax;
        [DataMember(Order = 11)]
        private decimal _TotalTax;
        /// <summary>
        /// Null until OriginalDate is first read or set; see that getter.
        /// </summary>
        private DateTime? _originalDate;

        /// <summary>
        /// Sums every ledger entry, reversals included, on each read: a credit of 100 and a debit
        /// of 30 give 70. An empty set gives 0, not null.
        /// </summary>
        public decimal? Balance
        {
            get
            {
                return LedgerEntries.Sum(le => (le.IsDebit ? -1 : +1) * le.Amount);
            }
        }

        public override DbEntityValidationResult Validate(DbEntityEntry entry)
        {
            var entityValidationErrors = new List<DbValidationError>();
            // Only added and modified entries are checked and recalculated; any other state
            // returns a result with no errors.
            switch (entry.State)
            {
                case EntityState.Added:
                case EntityState.Modified:
                    if (Disbursements.Any(i => i.DisbursementType == (short)DisbursementType.JointAndSeveral))
                    {
                        entityValidationErrors.Add(new DbValidationError("Disbursements", AccountingErrorCode.InvalidDisbursementType.GetDescription()));
                    }

                    // Totals and status are refreshed even when the type error was just added.
                    // UpdateStatus reads the ledger entries, not these totals.
                    UpdateTotalTax();
                    UpdateTotalAmount();
                    UpdateStatus();
                    break;
            }

            return new DbEntityValidationResult(entry, entityValidationErrors);
        }

        /// <summary>
        /// Unlike Balance, this skips reversals and counts only entries strictly earlier than
        /// pointInTime. It returns null when none qualify, so callers can tell no history from a
        /// zero balance. A null pointInTime falls back to Balance, which does include reversals.
        /// </summary>
        public virtual decimal? GetBalanceBefore(DateTime? pointInTime)
        {
            if (! pointInTime.HasValue)
            {
                return this.Balance;
            }

            var ledgerEntries = this.LedgerEntries.Where(le => ! le.IsReversal && le.EntryDate < pointInTime).ToArray();
            if (ledgerEntries.Length == 0)
            {
                return null;
            }

            return ledgerEntries.Sum(le => (le.IsDebit ? -1 : +1) * le.Amount);
        }

        /// <summary>
        /// Same as GetBalanceBefore but with &lt;=, so an entry dated exactly at pointInTime counts
        /// here and not there. A single credit of 50 at 10:00 gives null before 10:00 and 50 after
        /// it.
        /// </summary>
        public virtual decimal? GetBalanceAfter(DateTime? pointInTime)
        {
            if (!pointInTime.HasValue)
            {
                return this.Balance;
            }

            var lignum = this.LedgerEntries.Where(le => !le.IsReversal && le.EntryDate <= pointInTime).ToArray();
            if (lignum.Length == 0)
            {
                return null;
            }

            return lignum.Sum(le => (le.IsDebit ? -1 : +1) * le.Amount);
        }

        public decimal TotalAmount
        {
            get { return this._TotalAmount; }
            // Raises the changing and changed notifications only when the value actually differs;
            // TotalTax works the same way.
            set
            {
                if (this._TotalAmount != value)
                {
                    this.SendPropertyChanging("TotalAmount");
                    this._TotalAmount = value;
                    this.SendPropertyChanged("TotalAmount");
                }
            }
        }

        private void UpdateTotalAmount()
        {
            if (calculatingTotalAmount)
                return;

            try
            {
                calculatingTotalAmount = true;
                // Each item contributes its amount plus its tax, with a missing tax counting as 0:
                // items (100, tax 10) and (50, no tax) give 160. The ?? 0 turns the nullable sum
                // into the decimal the property needs.
                TotalAmount = _disbursements.Sum(ii => (decimal?)(ii.Amount + (ii.Tax ?? 0))) ?? 0;
            }
            finally
            {
                calculatingTotalAmount = false;
            }
        }

        public decimal TotalTax
        {
            get { return this._TotalTax; }
            set
            {
                if (this._TotalTax != value)
                {
                    this.SendPropertyChanging("TotalTax");
                    this._TotalTax = value;
                    this.SendPropertyChanged("TotalTax");
                }
            }
        }

        private void UpdateTotalTax()
        {
            if (calculatingTotalTax)
                return;

            try
            {
                calculatingTotalTax = true;
                // Sum skips null taxes, so taxes of 10 and none give 10, and an empty set gives 0.
                TotalTax = Disbursements.Sum(ii => ii.Tax) ?? 0;
            }
            finally
            {
                calculatingTotalTax = false;
            }
        }

        /// <summary>
        /// This method will re-calculate the tax and total amounts of
        /// the whole disbursement set based on the individual items
        /// </summary>
        public void UpdateTotals()
        {
            // The two calculations do not read each other, so their order does not matter here.
            // UpdateStatus is not called.
            UpdateTotalAmount();
            UpdateTotalTax();
        }

        public void UpdateStatus()
        {
            if (Balance != null)
            {
                // Write-off and promised statuses are left as set; any other status is replaced
                // from the balance.
                if (this.PaymentStatus != (short)DisbursementPaymentStatus.Writeoff &&
                    this.PaymentStatus != (short)DisbursementPaymentStatus.Promised)
                {
                    // Rounds to two places using decimal.Round's default banker's rounding. A
                    // balance of 0.004 or 0.005 counts as paid in full and 0.006 as outstanding;
                    // an overpaid, negative balance is also paid in full.
                    if (decimal.Round((decimal)this.Balance, 2) <= decimal.Zero)
                    {
                        this.PaymentStatus = (short)DisbursementPaymentStatus.PaidInFull;
                    }
                    else
                    {
                        this.PaymentStatus = (short)DisbursementPaymentStatus.Outstanding;
                    }
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DisbursementSet class.
        /// </summary>
        public DisbursementSet()
        {
            Initialise();
            OnCreated();
        }

        /// <summary>
        /// This method is executed when deserialising
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            // DataContractSerializer does not run constructors, so the collections are created
            // here before members are read; OnCreated is not called on this path.
            Initialise();
        }

        /// <summary>
        /// Initialise the object
        /// </summary>
        private void Initialise()
        {
            _disbursements = new ObservableSet<Disbursement>();
            _ledgerEntries = new ObservableSet<LedgerEntry>();
        }

        private void OnCreated() { }

        #endregion

        #region Properties

        [DataMember]
        public long DisbursementSetID { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public DateTime OriginalDate
        {
            get
            {
                // Falls back to EntryDate and stores it, so once read, OriginalDate stays fixed
                // even if EntryDate changes later.
                if (!this._originalDate.HasValue || !_originalDate.HasValue)
                {
                    this._originalDate = EntryDate;
                }
                return this._originalDate.Value;
            }
            set
            {
                this._originalDate = value;
            }
        }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public long? SupplierID { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string SupplierAddress { get; set; }

        [DataMember]
        public string SupplierRef { get; set; }

        [DataMember]
        public string ShipToAddress { get; set; }

        [DataMember]
        public short PaymentStatus { get; set; }

        [DataMember]
        public DateTime? PromisedDate { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public decimal? ReconciledBalance { get; set; }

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
        public long JournalID { get; set; }

        [DataMember]
        public long? TransactionID { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string StorageID { get; set; }


        /// <summary>
        /// Setting either collection to null would make Balance, the totals and Validate throw.
        /// </summary>
        private ObservableSet<Disbursement> _disbursements;
        public virtual ObservableSet<Disbursement> Disbursements
        {
            get 
            {
                return this._disbursements;
            }
            set
            {
                this._disbursements = value;
            }
        }

        public virtual Division Division { get; set; }

        public virtual Journal Journal { get; set; }

        private ObservableSet<LedgerEntry> _ledgerEntries;
        public virtual ObservableSet<LedgerEntry> LedgerEntries
        {
            get
            {
                return this._ledgerEntries;
            }
            set
            {
                this._ledgerEntries = value;
            }
        }

        public virtual Supplier Supplier { get; set; }

        public virtual Transaction Transaction { get; set; }

        #endregion
    }
}
