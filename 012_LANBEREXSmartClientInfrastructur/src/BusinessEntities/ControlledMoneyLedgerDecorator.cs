/*
 * Wraps a ControlledMoneyLedger so that its values are read from and written to the wrapped object
 * through properties that notify on change. A setter compares the new value with the current one
 * and does nothing when they are equal. Otherwise it calls NotifyPropertyChanging, stores the
 * value, then calls NotifyPropertyChanged with the same name. Three parent references, Account,
 * AccountingMatter and Ledger, also rewrite their matching key (AccountID, AccountingMatterID,
 * LedgerID) whenever they are assigned, which keeps each key in line with its object. The
 * decorator stores nothing itself, so all state lives in Inner.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Under DataContractAttribute only members marked DataMemberAttribute are serialized by the
    /// data-contract serializer: the scalar values and keys go, and the three parent references do
    /// not. XmlIgnoreAttribute on each property keeps the XmlSerializer from writing any of them.
    /// </summary>
    [DataContractAttribute]
    public class ControlledMoneyLedgerDecorator : Decorator<ControlledMoneyLedger>
    {
        /// <summary>
        /// Passes the wrapped ledger to the base class; every getter and setter below reaches it
        /// through Inner.
        /// </summary>
        public ControlledMoneyLedgerDecorator(ControlledMoneyLedger inner) : base(inner) {}

        #region DataMembers

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long ControlledMoneyLedgerID
        {
            get { return Inner.ControlledMoneyLedgerID; }
            set
            {
                // Assigning the current ControlledMoneyLedgerID, for example 12 over 12, skips
                // both notifications and the store.
                if (Inner.ControlledMoneyLedgerID != value)
                {
                    NotifyPropertyChanging("ControlledMoneyLedgerID");
                    Inner.ControlledMoneyLedgerID = value;
                    NotifyPropertyChanged("ControlledMoneyLedgerID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long AccountingMatterID
        {
            get { return Inner.AccountingMatterID; }
            set
            {
                // Setting AccountingMatterID directly leaves the AccountingMatter reference
                // unchanged; the key is re-synced only when AccountingMatter itself is assigned.
                if (Inner.AccountingMatterID != value)
                {
                    NotifyPropertyChanging("AccountingMatterID");
                    Inner.AccountingMatterID = value;
                    NotifyPropertyChanged("AccountingMatterID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long LedgerID
        {
            get { return Inner.LedgerID; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // For byte arrays != compares references, so a new array with the same bytes still
                // replaces the stored one and notifies.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime equality compares ticks only, so a value differing just in Kind is
                // treated as unchanged and is not stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual short LedgerStatus
        {
            get { return Inner.LedgerStatus; }
            set
            {
                // Short values compare numerically, and no range check is made here, so any short
                // from -32768 to 32767 is stored as given.
                if (Inner.LedgerStatus != value)
                {
                    NotifyPropertyChanging("LedgerStatus");
                    Inner.LedgerStatus = value;
                    NotifyPropertyChanged("LedgerStatus");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long AccountID
        {
            get { return Inner.AccountID; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string AccountType
        {
            get { return Inner.AccountType; }
            set
            {
                // String != compares characters; null and an empty string are different values and
                // switching between them notifies.
                if (Inner.AccountType != value)
                {
                    NotifyPropertyChanging("AccountType");
                    Inner.AccountType = value;
                    NotifyPropertyChanged("AccountType");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.Guid UniqueID
        {
            get { return Inner.UniqueID; }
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

        #endregion
        #region ParentDataMembers

        /// <summary>
        /// None of the three parent references has DataMemberAttribute, so the data-contract
        /// serializer sends only the AccountID, AccountingMatterID and LedgerID keys.
        /// </summary>
        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.Account Account
        {
            get { return Inner.Account; }
            set
            {
                if (Inner.Account != value)
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // Null maps to key 0 because AccountID is a non-nullable long. The key goes
                    // straight into Inner, so only the Account notifications fire, not any for
                    // AccountID.
                    Inner.AccountID = (value == null) ? 0 : value.AccountID;
                    NotifyPropertyChanged("Account");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.AccountingMatter AccountingMatter
        {
            get { return Inner.AccountingMatter; }
            set
            {
                if (Inner.AccountingMatter != value)
                {
                    NotifyPropertyChanging("AccountingMatter");
                    Inner.AccountingMatter = value;
                    // This follows the same pairing as Account: a matter whose AccountingMatterID
                    // is 15 leaves the key at 15, and null leaves it at 0, with no
                    // AccountingMatterID notification.
                    Inner.AccountingMatterID = (value == null) ? 0 : value.AccountingMatterID;
                    NotifyPropertyChanged("AccountingMatter");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.Ledger Ledger
        {
            get { return Inner.Ledger; }
            set
            {
                if (Inner.Ledger != value)
                {
                    NotifyPropertyChanging("Ledger");
                    Inner.Ledger = value;
                    // Because the key is set inside the changing/changed pair, a listener reacting
                    // to the Ledger change already sees the matching LedgerID.
                    Inner.LedgerID = (value == null) ? 0 : value.LedgerID;
                    NotifyPropertyChanged("Ledger");
                }
            }
        }

        #endregion
    }
}
