/*
 * Wraps a DepositSlip entity behind properties that report their changes. It covers the slip's
 * scalar columns and three associations: the Account, the Transaction, and the set of
 * DepositSlipPayment links. Scalar setters compare with Inner and, only on a difference, call
 * NotifyPropertyChanging, write Inner, then call NotifyPropertyChanged. The Account and
 * Transaction setters compare by reference and also copy the new object's ID into AccountID or
 * TransactionID on Inner, using 0 for null. The collection setter swaps the set reference without
 * touching any ID.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The three associations have no DataMember. A slip sent through the data contract serializer
    /// carries AccountID and TransactionID but not the related objects or the payment set.
    /// </summary>
    [DataContract]
    public class DepositSlipDecorator : Decorator<DepositSlip>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The entity goes to the base constructor, and all reads and writes below pass through
        /// Inner.
        /// </summary>
        public DepositSlipDecorator(DepositSlip inner)
            : base(inner)
        {
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 DepositSlipID
        {
            get
            {
                return Inner.DepositSlipID;
            }
            set
            {
                if (Inner.DepositSlipID != value)
                {
                    NotifyPropertyChanging("DepositSlipID");
                    Inner.DepositSlipID = value;
                    NotifyPropertyChanged("DepositSlipID");
                }
            }
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 AccountID
        {
            get
            {
                return Inner.AccountID;
            }
            set
            {
                // Assigning AccountID alone neither replaces nor clears Account. Only the Account
                // setter keeps the two in step.
                if (Inner.AccountID != value)
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String DepositNumber
        {
            get
            {
                return Inner.DepositNumber;
            }
            set
            {
                // Strings compare by text here, so assigning an equal deposit number from another
                // source raises nothing.
                if (Inner.DepositNumber != value)
                {
                    NotifyPropertyChanging("DepositNumber");
                    Inner.DepositNumber = value;
                    NotifyPropertyChanged("DepositNumber");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String Memo
        {
            get
            {
                return Inner.Memo;
            }
            set
            {
                // A null memo and an empty memo count as different, so moving between them raises
                // both notifications.
                if (Inner.Memo != value)
                {
                    NotifyPropertyChanging("Memo");
                    Inner.Memo = value;
                    NotifyPropertyChanged("Memo");
                }
            }
        }

        // System.DateTime
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime DepositDate
        {
            get
            {
                return Inner.DepositDate;
            }
            set
            {
                // Dates equal in ticks but different in Kind count as unchanged and are not
                // written.
                if (Inner.DepositDate != value)
                {
                    NotifyPropertyChanging("DepositDate");
                    Inner.DepositDate = value;
                    NotifyPropertyChanged("DepositDate");
                }
            }
        }

        // byte[]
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
                // The comparison is by reference. A new array with the same bytes is a change,
                // while bytes edited inside the current array never pass through here.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        // System.DateTime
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

        // string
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

        // System.DateTime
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

        // string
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

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 TransactionID
        {
            get
            {
                return Inner.TransactionID;
            }
            set
            {
                // As with AccountID, setting this number leaves the Transaction reference as it
                // is.
                if (Inner.TransactionID != value)
                {
                    NotifyPropertyChanging("TransactionID");
                    Inner.TransactionID = value;
                    NotifyPropertyChanged("TransactionID");
                }
            }
        }

        // System.Guid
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
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        // LANBEREX.Infrastructure.Domain.Account
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Account Account
        {
            get
            {
                return Inner.Account;
            }
            set
            {
                // Only a different instance, or a move to or from null, gets past this check. The
                // same Account assigned twice is ignored.
                if (!ReferenceEquals(Inner.Account, value))
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // The key follows the new reference: an account whose AccountID is 7 sets
                    // Inner.AccountID to 7, and null sets 0. The write bypasses the AccountID
                    // property, so only the Account name is reported.
                    Inner.AccountID = (ReferenceEquals(value, null) ? 0 : value.AccountID);
                    NotifyPropertyChanged("Account");
                }
            }
        }

        // LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.DepositSlipPayment>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<DepositSlipPayment> DepositSlipPayments
        {
            get
            {
                return Inner.DepositSlipPayments;
            }
            set
            {
                // Only replacing the whole set reaches this setter. Items added to or removed from
                // the existing set produce no notification from here.
                if (!ReferenceEquals(Inner.DepositSlipPayments, value))
                {
                    NotifyPropertyChanging("DepositSlipPayments");
                    // No key is copied for the collection, and a null set is stored as given.
                    Inner.DepositSlipPayments = value;
                    NotifyPropertyChanged("DepositSlipPayments");
                }
            }
        }

        // LANBEREX.Infrastructure.Domain.Transaction
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Transaction Transaction
        {
            get
            {
                return Inner.Transaction;
            }
            set
            {
                if (!ReferenceEquals(Inner.Transaction, value))
                {
                    NotifyPropertyChanging("Transaction");
                    Inner.Transaction = value;
                    // Mirrors the Account setter: a transaction whose TransactionID is 12 sets
                    // Inner.TransactionID to 12, and null sets 0. The ID is written straight to
                    // Inner, so only Transaction is reported.
                    Inner.TransactionID = (ReferenceEquals(value, null) ? 0 : value.TransactionID);
                    NotifyPropertyChanged("Transaction");
                }
            }
        }

    }
}
