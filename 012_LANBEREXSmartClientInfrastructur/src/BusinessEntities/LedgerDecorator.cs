/*
 * Wraps a domain Ledger for client-side editing with change notification. Each scalar and
 * collection property forwards to Inner and, when the new value differs, raises changing, writes,
 * then raises changed. On top of the collections it adds single-item accessors for the office,
 * trust, disbursement and supplier links. Each of these reads the first element of its set. On
 * write, each passes one item to the set's Assign and points that item back at the wrapped Ledger
 * and its current LedgerID. These accessors raise no notifications of their own.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Scalar members carry DataMember and XmlIgnore. The ObservableSet properties carry only
    /// XmlIgnore, and the single-item accessors carry no attributes at all, so neither group is
    /// part of the data contract.
    /// </summary>
    [DataContract]
    public class LedgerDecorator
       : Decorator<LANBEREX.Infrastructure.Domain.Ledger>

    {
        public LedgerDecorator(LANBEREX.Infrastructure.Domain.Ledger inner)
            : base(inner){}

       
        
        [DataMember]
		[XmlIgnore]
		public virtual long LedgerID
        {
            get { return this.Inner.LedgerID; }
            set
            {
                // An equal value leaves Inner untouched and stays silent. Items already linked
                // through the single-item accessors keep the LedgerID they copied, so changing it
                // here does not update them.
                if (this.Inner.LedgerID != value)
                {
                    this.NotifyPropertyChanging("LedgerID");
                    this.Inner.LedgerID = value;
                    this.NotifyPropertyChanged("LedgerID");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String Title
        {
            get { return this.Inner.Title; }
            set
            {
                if (this.Inner.Title != value)
                {
                    this.NotifyPropertyChanging("Title");
                    this.Inner.Title = value;
                    this.NotifyPropertyChanged("Title");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual Int16 LedgerType
        {
            get { return this.Inner.LedgerType; }
            set
            {
                // LedgerType takes any Int16 value the caller gives. No range is checked before
                // the write.
                if (this.Inner.LedgerType != value)
                {
                    this.NotifyPropertyChanging("LedgerType");
                    this.Inner.LedgerType = value;
                    this.NotifyPropertyChanged("LedgerType");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual byte[] Timestamp
        {
            get { return this.Inner.Timestamp; }
            set
            {
                // The comparison is by array reference: a fresh array with identical bytes still
                // counts as a change and notifies.
                if (this.Inner.Timestamp != value)
                {
                    this.NotifyPropertyChanging("Timestamp");
                    this.Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual DateTime CreatedOn
        {
            get { return this.Inner.CreatedOn; }
            set
            {
                if (this.Inner.CreatedOn != value)
                {
                    this.NotifyPropertyChanging("CreatedOn");
                    this.Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String CreatedBy
        {
            get { return this.Inner.CreatedBy; }
            set
            {
                if (this.Inner.CreatedBy != value)
                {
                    this.NotifyPropertyChanging("CreatedBy");
                    this.Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual DateTime LastUpdatedOn
        {
            get { return this.Inner.LastUpdatedOn; }
            set
            {
                if (this.Inner.LastUpdatedOn != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    this.Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String LastUpdatedBy
        {
            get { return this.Inner.LastUpdatedBy; }
            set
            {
                if (this.Inner.LastUpdatedBy != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    this.Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual Guid UniqueID
        {
            get { return this.Inner.UniqueID; }
            set
            {
                if (this.Inner.UniqueID != value)
                {
                    this.NotifyPropertyChanging("UniqueID");
                    this.Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID");
                }
            }
        }

       
        
        [XmlIgnore]
		public virtual ObservableSet<ControlledMoneyLedger> ControlledMoneyLedgers
        {
            get { return this.Inner.ControlledMoneyLedgers; }
            set
            {
                // Only the set reference is compared. Adding or removing items in the current set
                // goes through the set itself and raises neither of this decorator's
                // notifications.
                if (this.Inner.ControlledMoneyLedgers != value)
                {
                    this.NotifyPropertyChanging("ControlledMoneyLedgers");
                    this.Inner.ControlledMoneyLedgers = value;
                    this.NotifyPropertyChanged("ControlledMoneyLedgers");
                }
            }
        }

       
        
        [XmlIgnore]
		public virtual ObservableSet<AccountingMatter> DisbursementAccountingMatters
        {
            get { return this.Inner.DisbursementAccountingMatters; }
            set
            {
                if (this.Inner.DisbursementAccountingMatters != value)
                {
                    this.NotifyPropertyChanging("DisbursementAccountingMatters");
                    this.Inner.DisbursementAccountingMatters = value;
                    this.NotifyPropertyChanged("DisbursementAccountingMatters");
                }
            }
        }

       
        
        [XmlIgnore]
		public virtual ObservableSet<LedgerEntry> LedgerEntries
        {
            get { return this.Inner.LedgerEntries; }
            set
            {
                if (this.Inner.LedgerEntries != value)
                {
                    this.NotifyPropertyChanging("LedgerEntries");
                    this.Inner.LedgerEntries = value;
                    this.NotifyPropertyChanged("LedgerEntries");
                }
            }
        }

       
        
        [XmlIgnore]
		public virtual ObservableSet<AccountingMatter> OfficeAccountingMatters
        {
            get { return this.Inner.OfficeAccountingMatters; }
            set
            {
                if (this.Inner.OfficeAccountingMatters != value)
                {
                    this.NotifyPropertyChanging("OfficeAccountingMatters");
                    this.Inner.OfficeAccountingMatters = value;
                    this.NotifyPropertyChanged("OfficeAccountingMatters");
                }
            }
        }

        public virtual AccountingMatter OfficeAccountingMatter
        {
            // FirstOrDefault returns null when the set is empty. When the set holds several items
            // it returns whichever one the set enumerates first. If the set itself is null, the
            // call throws ArgumentNullException.
            get { return this.OfficeAccountingMatters.FirstOrDefault(); }
            set
            {
                // Null is rejected before anything is touched, so a failed write leaves the set
                // and the item's links as they were. The string is passed as the exception's
                // parameter name.
                if (value == null)
                    throw new ArgumentNullException("OfficeAccountingMatter");
                // The set gets a one-element array through Assign, and only then does the item get
                // its back-reference and key. The ledger stored on the item is base.Inner, the
                // domain Ledger, not this decorator.
                this.OfficeAccountingMatters.Assign(new AccountingMatter[] { value });
                value.OfficeLedger = base.Inner;
                // The key is copied once. If LedgerID is 0 when this runs and is later set to 42,
                // OfficeLedgerID stays 0 until the item is assigned here again.
                value.OfficeLedgerID = this.LedgerID;
            }
        }

       
        
        [XmlIgnore]
		public virtual ObservableSet<Supplier> Suppliers
        {
            get { return this.Inner.Suppliers; }
            set
            {
                if (this.Inner.Suppliers != value)
                {
                    this.NotifyPropertyChanging("Suppliers");
                    this.Inner.Suppliers = value;
                    this.NotifyPropertyChanged("Suppliers");
                }
            }
        }

        public virtual Supplier Supplier
        {
            // This works like the office accessor: it gives null for an empty set, and otherwise
            // the first supplier the set enumerates.
            get { return this.Suppliers.FirstOrDefault(); }
            set
            {
                // ArgumentNullException takes this string as its ParamName, not as its message
                // text.
                if (value == null)
                    throw new ArgumentNullException("Supplier must have a Ledger");
                this.Suppliers.Assign(new Supplier[] { value });
                value.Ledger = base.Inner;
                // The supplier gets both the domain Ledger and the key as they are at this moment.
                // Neither Supplier nor Suppliers raises a notification, because the Suppliers
                // setter is never called.
                value.SupplierLedgerID =this.LedgerID;
            }
        }
        
       [XmlIgnore]
		public virtual ObservableSet<AccountingMatter> TrustAccountingMatters
        {
            get { return this.Inner.TrustAccountingMatters; }
            set
            {
                if (this.Inner.TrustAccountingMatters != value)
                {
                    this.NotifyPropertyChanging("TrustAccountingMatters");
                    this.Inner.TrustAccountingMatters = value;
                    this.NotifyPropertyChanged("TrustAccountingMatters");
                }
            }
        }

        public virtual AccountingMatter TrustAccountingMatter
        {
            // This reads the first element of TrustAccountingMatters, or gives null when the set
            // is empty.
            get { return this.TrustAccountingMatters.FirstOrDefault(); }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("TrustAccountingMatter");
                // The order matches the other accessors: update the set, then set TrustLedger to
                // the domain Ledger and TrustLedgerID to the current LedgerID.
                this.TrustAccountingMatters.Assign(new AccountingMatter[] { value });
                value.TrustLedger = base.Inner;
                value.TrustLedgerID = this.LedgerID;
            }
        }
        
       [XmlIgnore]
		public virtual ObservableSet<AccountingMatter> TrustInterestAccountingMatters
        {
            get { return this.Inner.TrustInterestAccountingMatters; }
            set
            {
                // Only the collection reference is swapped here. Items placed in this set get no
                // back-reference or key from this class.
                if (this.Inner.TrustInterestAccountingMatters != value)
                {
                    this.NotifyPropertyChanging("TrustInterestAccountingMatters");
                    this.Inner.TrustInterestAccountingMatters = value;
                    this.NotifyPropertyChanged("TrustInterestAccountingMatters");
                }
            }
        }
        public virtual AccountingMatter DisbursementAccountingMatter
        {
            // This reads DisbursementAccountingMatters, declared earlier in the class, not the
            // TrustInterestAccountingMatters set just above it.
            get { return this.DisbursementAccountingMatters.FirstOrDefault(); }
            set
            {
                // A null value throws before the set changes. The text becomes the parameter name,
                // as in the other accessors.
                if (value == null)
                    throw new ArgumentNullException("AccountingMatter must have a DisbursementLedger");
                this.DisbursementAccountingMatters.Assign(new AccountingMatter[] { value });
                value.DisbursementLedger = base.Inner;
                // The key is taken from LedgerID at assignment time. For example, a ledger whose
                // LedgerID is 9 gives the item DisbursementLedgerID 9, and a later change to
                // LedgerID does not reach the item.
                value.DisbursementLedgerID = this.LedgerID;
            }
        }
    }
}
