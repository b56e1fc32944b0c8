/*
 * Wraps a DisbursementSet entity so that every property read goes straight to the wrapped Inner
 * object and every write goes through a guarded setter. Each setter compares the incoming value
 * with the one Inner holds. Only when they differ does it call the inherited
 * NotifyPropertyChanging with the property's name, write Inner, and then call
 * NotifyPropertyChanged with the same name. Scalar properties carry DataMember so a
 * DataContractSerializer includes them, while the two collection and four reference properties do
 * not. Every property is hidden from XmlSerializer. The four reference setters also copy the
 * assigned object's key into the matching ID field on Inner.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
#pragma warning disable 1591

    /// <summary>
    /// Represents Disbursement set decorator that wraps a <see cref="DisbursementSet"/>.
    /// </summary>
    [DataContract]
    public class DisbursementSetDecorator : Decorator<DisbursementSet>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisbursementSetDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        public DisbursementSetDecorator(DisbursementSet inner)
            : base(inner)
        {
        }
        /// <summary>
        /// Gets or sets the DisbursementSetID.
        /// </summary>
        /// <value>The DisbursementSetID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long DisbursementSetID
        {
            // The decorator keeps no copy of the value. Any change made directly on the wrapped
            // entity shows up here at once, but this class raises no notification for it.
            get
            {
                // Reads Inner on every call, so the value is whatever the wrapped DisbursementSet
                // currently holds.
                return Inner.DisbursementSetID;
            }
            set
            {
                // The guard makes assigning the current value a no-op: no hook runs and Inner is
                // not written. For example, setting 42 when Inner already holds 42 does nothing at
                // all.
                if (Inner.DisbursementSetID != value)
                {
                    // Runs before the write, so any code it triggers can still read the old value
                    // through the getter. The name is a literal string, so renaming the property
                    // means changing all three literals in this setter by hand.
                    NotifyPropertyChanging("DisbursementSetID");
                    Inner.DisbursementSetID = value;
                    // Runs after Inner has been written, so code it triggers reads the new value
                    // through the getter.
                    NotifyPropertyChanged("DisbursementSetID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the EntryDate.
        /// </summary>
        /// <value>The EntryDate.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime EntryDate
        {
            get
            {
                return Inner.EntryDate;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Assigning a UTC value
                // whose ticks equal those of a stored local value is therefore treated as
                // unchanged, and the stored Kind stays as it was.
                if (Inner.EntryDate != value)
                {
                    NotifyPropertyChanging("EntryDate");
                    Inner.EntryDate = value;
                    NotifyPropertyChanged("EntryDate");
                }
            }
        }
        /// <summary>
        /// Gets or sets the OriginalDate.
        /// </summary>
        /// <value>The OriginalDate.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime OriginalDate
        {
            get
            {
                return Inner.OriginalDate;
            }
            set
            {
                if (Inner.OriginalDate != value)
                {
                    NotifyPropertyChanging("OriginalDate");
                    Inner.OriginalDate = value;
                    NotifyPropertyChanged("OriginalDate");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DueDate.
        /// </summary>
        /// <value>The DueDate.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime? DueDate
        {
            get
            {
                return Inner.DueDate;
            }
            set
            {
                // Lifted comparison on DateTime?: null against null counts as equal and skips the
                // update. Null against any date counts as a change, so clearing a due date that
                // was set runs both hooks.
                if (Inner.DueDate != value)
                {
                    NotifyPropertyChanging("DueDate");
                    Inner.DueDate = value;
                    NotifyPropertyChanged("DueDate");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ReferenceNumber.
        /// </summary>
        /// <value>The ReferenceNumber.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string ReferenceNumber
        {
            get
            {
                return Inner.ReferenceNumber;
            }
            set
            {
                // String inequality compares characters ordinally, not references, so a new string
                // with the same text is ignored. A case-only change, such as "ab12" replaced by
                // "AB12", counts as a change and notifies.
                if (Inner.ReferenceNumber != value)
                {
                    NotifyPropertyChanging("ReferenceNumber");
                    Inner.ReferenceNumber = value;
                    NotifyPropertyChanged("ReferenceNumber");
                }
            }
        }
        /// <summary>
        /// Gets or sets the SupplierID.
        /// </summary>
        /// <value>The SupplierID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long? SupplierID
        {
            get
            {
                return Inner.SupplierID;
            }
            set
            {
                // Writes only the key. The Supplier reference on Inner is left as it is, whereas
                // assigning Supplier below writes both the reference and this key.
                if (Inner.SupplierID != value)
                {
                    NotifyPropertyChanging("SupplierID");
                    Inner.SupplierID = value;
                    NotifyPropertyChanged("SupplierID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the SupplierName.
        /// </summary>
        /// <value>The SupplierName.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string SupplierName
        {
            get
            {
                return Inner.SupplierName;
            }
            set
            {
                // Replacing SupplierName does not touch SupplierID or the Supplier reference; the
                // name is stored independently of them.
                if (Inner.SupplierName != value)
                {
                    NotifyPropertyChanging("SupplierName");
                    Inner.SupplierName = value;
                    NotifyPropertyChanged("SupplierName");
                }
            }
        }
        /// <summary>
        /// Gets or sets the SupplierAddress.
        /// </summary>
        /// <value>The SupplierAddress.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string SupplierAddress
        {
            get
            {
                return Inner.SupplierAddress;
            }
            set
            {
                if (Inner.SupplierAddress != value)
                {
                    NotifyPropertyChanging("SupplierAddress");
                    Inner.SupplierAddress = value;
                    NotifyPropertyChanged("SupplierAddress");
                }
            }
        }
        /// <summary>
        /// Gets or sets the SupplierRef.
        /// </summary>
        /// <value>The SupplierRef.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string SupplierRef
        {
            get
            {
                return Inner.SupplierRef;
            }
            set
            {
                if (Inner.SupplierRef != value)
                {
                    NotifyPropertyChanging("SupplierRef");
                    Inner.SupplierRef = value;
                    NotifyPropertyChanged("SupplierRef");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ShipToAddress.
        /// </summary>
        /// <value>The ShipToAddress.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string ShipToAddress
        {
            get
            {
                return Inner.ShipToAddress;
            }
            set
            {
                if (Inner.ShipToAddress != value)
                {
                    NotifyPropertyChanging("ShipToAddress");
                    Inner.ShipToAddress = value;
                    NotifyPropertyChanged("ShipToAddress");
                }
            }
        }
        /// <summary>
        /// Gets or sets the PaymentStatus.
        /// </summary>
        /// <value>The PaymentStatus.</value>
        [DataMember]
        [XmlIgnore]
        public virtual short PaymentStatus
        {
            get
            {
                return Inner.PaymentStatus;
            }
            set
            {
                // Compared as a plain short. The setter gives no meaning to particular values and
                // accepts anything from -32768 to 32767.
                if (Inner.PaymentStatus != value)
                {
                    NotifyPropertyChanging("PaymentStatus");
                    Inner.PaymentStatus = value;
                    NotifyPropertyChanged("PaymentStatus");
                }
            }
        }
        /// <summary>
        /// Gets or sets the PromisedDate.
        /// </summary>
        /// <value>The PromisedDate.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime? PromisedDate
        {
            get
            {
                return Inner.PromisedDate;
            }
            set
            {
                // Same nullable rule as DueDate: moving from a date to null, or from null to a
                // date, runs both hooks.
                if (Inner.PromisedDate != value)
                {
                    NotifyPropertyChanging("PromisedDate");
                    Inner.PromisedDate = value;
                    NotifyPropertyChanged("PromisedDate");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Comment.
        /// </summary>
        /// <value>The Comment.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string Comment
        {
            get
            {
                return Inner.Comment;
            }
            set
            {
                if (Inner.Comment != value)
                {
                    NotifyPropertyChanging("Comment");
                    Inner.Comment = value;
                    NotifyPropertyChanged("Comment");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ReconciledBalance.
        /// </summary>
        /// <value>The ReconciledBalance.</value>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? ReconciledBalance
        {
            get
            {
                return Inner.ReconciledBalance;
            }
            set
            {
                // Decimal comparison is numeric, so 1.0 replaced by 1.00 counts as equal and the
                // stored scale stays 1.0. Null against 0 counts as a change, because the lifted
                // comparison treats a missing value as different from zero.
                if (Inner.ReconciledBalance != value)
                {
                    NotifyPropertyChanging("ReconciledBalance");
                    Inner.ReconciledBalance = value;
                    NotifyPropertyChanged("ReconciledBalance");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Timestamp.
        /// </summary>
        /// <value>The Timestamp.</value>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Arrays are compared by reference here. Assigning a new array with identical
                // bytes still runs both hooks and replaces Inner's array. Changing elements of the
                // existing array in place never reaches this setter.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    // Stores the caller's array instance itself, so later edits the caller makes
                    // to that array are visible through Inner.
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        /// <summary>
        /// Gets or sets the CreatedOn.
        /// </summary>
        /// <value>The CreatedOn.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        /// <summary>
        /// Gets or sets the CreatedBy.
        /// </summary>
        /// <value>The CreatedBy.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }
            set
            {
                // The audit fields CreatedOn, CreatedBy, LastUpdatedOn and LastUpdatedBy are plain
                // pass-throughs. No setter in this class stamps them when some other property
                // changes.
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        /// <summary>
        /// Gets or sets the LastUpdatedOn.
        /// </summary>
        /// <value>The LastUpdatedOn.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
        {
            get
            {
                return Inner.LastUpdatedOn;
            }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        /// <summary>
        /// Gets or sets the LastUpdatedBy.
        /// </summary>
        /// <value>The LastUpdatedBy.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get
            {
                return Inner.LastUpdatedBy;
            }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
        /// <summary>
        /// Gets or sets the JournalID.
        /// </summary>
        /// <value>The JournalID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long JournalID
        {
            get
            {
                return Inner.JournalID;
            }
            set
            {
                // Writing the key here leaves Inner.Journal unchanged. The Journal setter is the
                // path that updates both the reference and the key.
                if (Inner.JournalID != value)
                {
                    NotifyPropertyChanging("JournalID");
                    Inner.JournalID = value;
                    NotifyPropertyChanged("JournalID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the TransactionID.
        /// </summary>
        /// <value>The TransactionID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long? TransactionID
        {
            get
            {
                return Inner.TransactionID;
            }
            set
            {
                if (Inner.TransactionID != value)
                {
                    NotifyPropertyChanging("TransactionID");
                    Inner.TransactionID = value;
                    NotifyPropertyChanged("TransactionID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DivisionID.
        /// </summary>
        /// <value>The DivisionID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long? DivisionID
        {
            get
            {
                return Inner.DivisionID;
            }
            set
            {
                // As with JournalID, a direct key write leaves the Division reference on Inner as
                // it was.
                if (Inner.DivisionID != value)
                {
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value;
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the UniqueID.
        /// </summary>
        /// <value>The UniqueID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid compares by value, so assigning a separately created Guid holding the same
                // identifier is ignored.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the StorageID.
        /// </summary>
        /// <value>The StorageID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string StorageID
        {
            get
            {
                return Inner.StorageID;
            }
            set
            {
                if (Inner.StorageID != value)
                {
                    NotifyPropertyChanging("StorageID");
                    Inner.StorageID = value;
                    NotifyPropertyChanged("StorageID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the TotalAmount.
        /// </summary>
        /// <value>The TotalAmount.</value>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TotalAmount
        {
            get
            {
                return Inner.TotalAmount;
            }
            set
            {
                // TotalAmount and TotalTax are stored independently. Nothing here recomputes
                // either one from the other or from the Disbursements collection.
                if (Inner.TotalAmount != value)
                {
                    NotifyPropertyChanging("TotalAmount");
                    Inner.TotalAmount = value;
                    NotifyPropertyChanged("TotalAmount");
                }
            }
        }
        /// <summary>
        /// Gets or sets the TotalTax.
        /// </summary>
        /// <value>The TotalTax.</value>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TotalTax
        {
            get
            {
                return Inner.TotalTax;
            }
            set
            {
                if (Inner.TotalTax != value)
                {
                    NotifyPropertyChanging("TotalTax");
                    Inner.TotalTax = value;
                    NotifyPropertyChanged("TotalTax");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Disbursements.
        /// </summary>
        /// <value>The Disbursements.</value>
        [XmlIgnore]
        public virtual ObservableSet<Disbursement> Disbursements
        {
            // Returns the set Inner holds, so adding or removing items changes the wrapped entity
            // directly without passing through the setter below. Only swapping in a whole new set
            // goes through it.
            get
            {
                return Inner.Disbursements;
            }
            set
            {
                // There is no null check, so assigning null is stored as is and the getter then
                // returns null.
                if (Inner.Disbursements != value)
                {
                    NotifyPropertyChanging("Disbursements");
                    Inner.Disbursements = value;
                    NotifyPropertyChanged("Disbursements");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Division.
        /// </summary>
        /// <value>The Division.</value>
        [XmlIgnore]
        public virtual Division Division
        {
            get
            {
                return Inner.Division;
            }
            set
            {
                // The key is written only when the reference itself changes. Reassigning the
                // Division already held leaves a DivisionID that was altered separately untouched.
                if (Inner.Division != value)
                {
                    NotifyPropertyChanging("Division");
                    Inner.Division = value;
                    // Copies the division's key into Inner.DivisionID in the same step, or null
                    // when the reference is cleared. The write goes to Inner directly, so only the
                    // Division hooks run and no DivisionID pair is raised.
                    Inner.DivisionID = (value != null) ? value.DivisionID : null;
                    NotifyPropertyChanged("Division");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Journal.
        /// </summary>
        /// <value>The Journal.</value>
        [XmlIgnore]
        public virtual Journal Journal
        {
            get
            {
                return Inner.Journal;
            }
            set
            {
                if (Inner.Journal != value)
                {
                    NotifyPropertyChanging("Journal");
                    Inner.Journal = value;
                    // Unlike the nullable keys beside it, JournalID is a long, so clearing Journal
                    // stores 0 rather than null. For example, assigning null after a journal with
                    // key 17 leaves JournalID at 0.
                    Inner.JournalID = (value != null) ? value.JournalID : 0;
                    NotifyPropertyChanged("Journal");
                }
            }
        }
        /// <summary>
        /// Gets or sets the LedgerEntries.
        /// </summary>
        /// <value>The LedgerEntries.</value>
        [XmlIgnore]
        public virtual ObservableSet<LedgerEntry> LedgerEntries
        {
            get
            {
                return Inner.LedgerEntries;
            }
            set
            {
                if (Inner.LedgerEntries != value)
                {
                    // Replacing the ledger entry set raises hooks under the LedgerEntries name
                    // only. This collection is not DataMember-marked, so a DataContractSerializer
                    // leaves it out.
                    NotifyPropertyChanging("LedgerEntries");
                    Inner.LedgerEntries = value;
                    NotifyPropertyChanged("LedgerEntries");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Supplier.
        /// </summary>
        /// <value>The Supplier.</value>
        [XmlIgnore]
        public virtual Supplier Supplier
        {
            get
            {
                return Inner.Supplier;
            }
            set
            {
                if (Inner.Supplier != value)
                {
                    NotifyPropertyChanging("Supplier");
                    Inner.Supplier = value;
                    // Assigning a supplier whose key is 5 sets SupplierID to 5, and assigning null
                    // sets it to null. SupplierName, SupplierAddress and SupplierRef are not
                    // refreshed from the supplier here.
                    Inner.SupplierID = (value != null) ? value.SupplierID : null;
                    NotifyPropertyChanged("Supplier");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Transaction.
        /// </summary>
        /// <value>The Transaction.</value>
        [XmlIgnore]
        public virtual Transaction Transaction
        {
            get
            {
                return Inner.Transaction;
            }
            set
            {
                if (Inner.Transaction != value)
                {
                    NotifyPropertyChanging("Transaction");
                    Inner.Transaction = value;
                    // The key is copied between the two hooks. Code triggered by
                    // NotifyPropertyChanging still sees the old Transaction and old TransactionID,
                    // and code triggered by NotifyPropertyChanged sees both new values.
                    Inner.TransactionID = (value != null) ? value.TransactionID : null;
                    NotifyPropertyChanged("Transaction");
                }
            }
        }
    }

#pragma warning restore 1591
}
