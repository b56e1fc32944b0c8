/*
 * Wraps a LedgerEntry domain object so that every read and write of its fields goes through Inner,
 * which comes from the Decorator base class. Each real change is bracketed by
 * NotifyPropertyChanging and NotifyPropertyChanged calls that carry the property's name. Scalar
 * properties compare the incoming value with the stored one and do nothing when they match, so
 * assigning the same value again raises no notification. Navigation properties compare references
 * instead. For single related objects they also copy that object's key into the entry's matching
 * ID field, which keeps the object link and the key in step. Only the scalar fields are marked for
 * data-contract serialization.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so the navigation
    /// properties further down, which lack that attribute, are left out of data-contract output.
    /// XmlIgnore is on every property, so XmlSerializer writes none of them.
    /// </summary>
    [DataContract]
    public class LedgerEntryDecorator : Decorator<LedgerEntry>
    {

        /// <summary>
        /// Hands the entry to the base class; every property below then reads and writes through
        /// Inner. Notifications come only from this class's own setters, so changes made on the
        /// entry by other means raise none here.
        /// </summary>
        public LedgerEntryDecorator(LedgerEntry inner)
            : base(inner)
        {
        }

        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long LedgerEntryID
        {
            get
            {
                return Inner.LedgerEntryID;
            }
            set
            {
                // Every scalar setter follows the same order: compare, announce the change, write,
                // then confirm the change. The changing call therefore sees the old value still on
                // Inner, and the changed call sees the new one. When the values are equal, none of
                // the three steps runs.
                if (Inner.LedgerEntryID != value)
                {
                    NotifyPropertyChanging("LedgerEntryID");
                    Inner.LedgerEntryID = value;
                    NotifyPropertyChanged("LedgerEntryID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long LedgerID
        {
            get
            {
                return Inner.LedgerID;
            }
            set
            {
                if (Inner.LedgerID != value)
                {
                    NotifyPropertyChanging("LedgerID");
                    Inner.LedgerID = value;
                    NotifyPropertyChanged("LedgerID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> TransactionID
        {
            get
            {
                return Inner.TransactionID;
            }
            set
            {
                // The lifted != on Nullable<long> treats two nulls as equal and treats null and
                // any number as different. Setting null over null does nothing, while setting 5
                // over null raises both notifications.
                if (Inner.TransactionID != value)
                {
                    NotifyPropertyChanging("TransactionID");
                    Inner.TransactionID = value;
                    NotifyPropertyChanged("TransactionID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> DisbursementSetID
        {
            get
            {
                return Inner.DisbursementSetID;
            }
            set
            {
                // When this field is set directly, nothing touches the DisbursementSet object, so
                // the key and the navigation object can stop matching. The DisbursementSet setter
                // is what updates both together.
                if (Inner.DisbursementSetID != value)
                {
                    NotifyPropertyChanging("DisbursementSetID");
                    Inner.DisbursementSetID = value;
                    NotifyPropertyChanged("DisbursementSetID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> JournalEntryID
        {
            get
            {
                return Inner.JournalEntryID;
            }
            set
            {
                if (Inner.JournalEntryID != value)
                {
                    NotifyPropertyChanging("JournalEntryID");
                    Inner.JournalEntryID = value;
                    NotifyPropertyChanged("JournalEntryID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> InvoiceID
        {
            get
            {
                return Inner.InvoiceID;
            }
            set
            {
                if (Inner.InvoiceID != value)
                {
                    NotifyPropertyChanging("InvoiceID");
                    Inner.InvoiceID = value;
                    NotifyPropertyChanged("InvoiceID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime EntryDate
        {
            get
            {
                return Inner.EntryDate;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Setting a UTC value with
                // the same ticks as a stored local value counts as no change, and the stored Kind
                // stays as it was.
                if (Inner.EntryDate != value)
                {
                    NotifyPropertyChanging("EntryDate");
                    Inner.EntryDate = value;
                    NotifyPropertyChanged("EntryDate");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Boolean IsDebit
        {
            get
            {
                return Inner.IsDebit;
            }
            set
            {
                // Boolean flags change only on a real flip. For example, setting true when the
                // stored value is already true raises nothing.
                if (Inner.IsDebit != value)
                {
                    NotifyPropertyChanging("IsDebit");
                    Inner.IsDebit = value;
                    NotifyPropertyChanged("IsDebit");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Boolean IsSplit
        {
            get
            {
                return Inner.IsSplit;
            }
            set
            {
                if (Inner.IsSplit != value)
                {
                    NotifyPropertyChanging("IsSplit");
                    Inner.IsSplit = value;
                    NotifyPropertyChanged("IsSplit");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Decimal Amount
        {
            get
            {
                return Inner.Amount;
            }
            set
            {
                // Decimal equality ignores scale, so 1.0m and 1.00m are equal. Setting 1.00m over
                // a stored 1.0m writes nothing, and the stored value keeps scale 1.
                if (Inner.Amount != value)
                {
                    NotifyPropertyChanging("Amount");
                    Inner.Amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String Description
        {
            get
            {
                return Inner.Description;
            }
            set
            {
                // String != compares text, not instances, so an equal string built elsewhere
                // causes no change. Null and the empty string count as different, so switching
                // between them does raise notifications.
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");
                    Inner.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Boolean IsReversal
        {
            get
            {
                return Inner.IsReversal;
            }
            set
            {
                if (Inner.IsReversal != value)
                {
                    NotifyPropertyChanging("IsReversal");
                    Inner.IsReversal = value;
                    NotifyPropertyChanged("IsReversal");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Boolean IsReconciled
        {
            get
            {
                return Inner.IsReconciled;
            }
            set
            {
                if (Inner.IsReconciled != value)
                {
                    NotifyPropertyChanging("IsReconciled");
                    Inner.IsReconciled = value;
                    NotifyPropertyChanged("IsReconciled");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Arrays compare by reference here. A new array with identical bytes counts as a
                // change and raises both notifications. Editing bytes inside the current array
                // never passes through this setter at all.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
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

        [DataMember]
        [XmlIgnore]
        public virtual String CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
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

        [DataMember]
        [XmlIgnore]
        public virtual String LastUpdatedBy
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

        [DataMember]
        [XmlIgnore]
        public virtual Int16 EntryType
        {
            get
            {
                return Inner.EntryType;
            }
            set
            {
                // No range check is made, so any Int16 value is written as long as it differs from
                // the stored one.
                if (Inner.EntryType != value)
                {
                    NotifyPropertyChanging("EntryType");
                    Inner.EntryType = value;
                    NotifyPropertyChanged("EntryType");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Int16 SourceEntryType
        {
            get
            {
                return Inner.SourceEntryType;
            }
            set
            {
                if (Inner.SourceEntryType != value)
                {
                    NotifyPropertyChanging("SourceEntryType");
                    Inner.SourceEntryType = value;
                    NotifyPropertyChanged("SourceEntryType");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> DisbursementID
        {
            get
            {
                return Inner.DisbursementID;
            }
            set
            {
                if (Inner.DisbursementID != value)
                {
                    NotifyPropertyChanging("DisbursementID");
                    Inner.DisbursementID = value;
                    NotifyPropertyChanged("DisbursementID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid != compares the value, so a separately created Guid with the same value
                // counts as no change.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> AccountID
        {
            get
            {
                return Inner.AccountID;
            }
            set
            {
                if (Inner.AccountID != value)
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> ReversesID
        {
            get
            {
                return Inner.ReversesID;
            }
            set
            {
                if (Inner.ReversesID != value)
                {
                    NotifyPropertyChanging("ReversesID");
                    Inner.ReversesID = value;
                    NotifyPropertyChanged("ReversesID");
                }
            }
        }

        #endregion Properties

        #region NavigationProperties

        [XmlIgnore]
        public virtual Account Account
        {
            get
            {
                return Inner.Account;
            }
            set
            {
                // Navigation setters compare references, not keys. A different Account instance
                // that carries the same AccountID still counts as a change and is stored.
                if (!object.ReferenceEquals(Inner.Account, value))
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // The key is written straight onto Inner inside the same changing/changed
                    // pair, so only "Account" is announced and no separate "AccountID"
                    // notification is raised. For example, assigning an Account whose AccountID is
                    // 7 sets AccountID to 7, and assigning null sets it back to null.
                    Inner.AccountID = (value != null ? value.AccountID : default(Nullable<long>));
                    NotifyPropertyChanged("Account");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<AccountingEntry> AccountingEntries
        {
            get
            {
                return Inner.AccountingEntries;
            }
            set
            {
                // Collection properties replace the whole set reference and sync no key. Adding to
                // or removing from the current set does not pass through this setter.
                if (!object.ReferenceEquals(Inner.AccountingEntries, value))
                {
                    NotifyPropertyChanging("AccountingEntries");
                    Inner.AccountingEntries = value;
                    NotifyPropertyChanged("AccountingEntries");
                }
            }
        }

        [XmlIgnore]
        public virtual Disbursement Disbursement
        {
            get
            {
                return Inner.Disbursement;
            }
            set
            {
                if (!object.ReferenceEquals(Inner.Disbursement, value))
                {
                    NotifyPropertyChanging("Disbursement");
                    Inner.Disbursement = value;
                    // The key follows the object in the same way as for Account. A Disbursement
                    // with DisbursementID 12 sets DisbursementID to 12, and null clears it to
                    // null.
                    Inner.DisbursementID = (value != null ? value.DisbursementID : default(Nullable<long>));
                    NotifyPropertyChanged("Disbursement");
                }
            }
        }

        [XmlIgnore]
        public virtual DisbursementSet DisbursementSet
        {
            get
            {
                return Inner.DisbursementSet;
            }
            set
            {
                if (!object.ReferenceEquals(Inner.DisbursementSet, value))
                {
                    NotifyPropertyChanging("DisbursementSet");
                    Inner.DisbursementSet = value;
                    // The key is written inside the DisbursementSet notification pair, so no
                    // separate "DisbursementSetID" notification is raised.
                    Inner.DisbursementSetID = (value != null ? value.DisbursementSetID : default(Nullable<long>));
                    NotifyPropertyChanged("DisbursementSet");
                }
            }
        }

        [XmlIgnore]
        public virtual Invoice Invoice
        {
            get
            {
                return Inner.Invoice;
            }
            set
            {
                if (!object.ReferenceEquals(Inner.Invoice, value))
                {
                    NotifyPropertyChanging("Invoice");
                    Inner.Invoice = value;
                    // Invoice follows the same pattern, with InvoiceID taken from the new object
                    // or cleared to null.
                    Inner.InvoiceID = (value != null ? value.InvoiceID : default(Nullable<long>));
                    NotifyPropertyChanged("Invoice");
                }
            }
        }


        [XmlIgnore]
        public virtual ObservableSet<InvoiceAllocation> InvoiceAllocations
        {
            get
            {
                return Inner.InvoiceAllocations;
            }
            set
            {
                // As with AccountingEntries, only the reference is replaced. No key field is
                // touched.
                if (!object.ReferenceEquals(Inner.InvoiceAllocations, value))
                {
                    NotifyPropertyChanging("InvoiceAllocations");
                    Inner.InvoiceAllocations = value;
                    NotifyPropertyChanged("InvoiceAllocations");
                }
            }
        }

        [XmlIgnore]
        public virtual JournalEntry JournalEntry
        {
            get
            {
                return Inner.JournalEntry;
            }
            set
            {
                if (!object.ReferenceEquals(Inner.JournalEntry, value))
                {
                    NotifyPropertyChanging("JournalEntry");
                    Inner.JournalEntry = value;
                    // JournalEntryID is taken from the assigned JournalEntry, or set to null when
                    // null is assigned, and only "JournalEntry" is announced.
                    Inner.JournalEntryID = (value != null ? value.JournalEntryID : default(Nullable<long>));
                    NotifyPropertyChanged("JournalEntry");
                }
            }
        }

        [XmlIgnore]
        public virtual Ledger Ledger
        {
            get
            {
                return Inner.Ledger;
            }
            set
            {
                if (!object.ReferenceEquals(Inner.Ledger, value))
                {
                    NotifyPropertyChanging("Ledger");
                    Inner.Ledger = value;
                    // LedgerID is not nullable, so assigning a null Ledger writes default(long),
                    // which is 0. It cannot clear the key to null as the other navigation setters
                    // do.
                    Inner.LedgerID = (value != null ? value.LedgerID : default(long));
                    NotifyPropertyChanged("Ledger");
                }
            }
        }

        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Transaction Transaction
        {
            get
            {
                return Inner.Transaction;
            }
            set
            {
                if (!object.ReferenceEquals(Inner.Transaction, value))
                {
                    NotifyPropertyChanging("Transaction");
                    Inner.Transaction = value;
                    // Transaction follows the same key-sync pattern, with TransactionID taken from
                    // the assigned object or cleared to null.
                    Inner.TransactionID = (value != null ? value.TransactionID : default(Nullable<long>));
                    NotifyPropertyChanged("Transaction");
                }
            }
        }
    #endregion NavigationProperties
    }
}
