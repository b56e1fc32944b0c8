/*
 * Wraps an AccountBudgetSet entity and exposes its scalar fields as notifying properties. Each
 * getter reads from the wrapped Inner object. Each setter skips equal values; otherwise it calls
 * NotifyPropertyChanging, assigns to Inner, then calls NotifyPropertyChanged. Every property is a
 * DataMember and is ignored by XmlSerializer, and the class declares no navigation references or
 * collections.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{ 
    /// <summary>
    /// Only DataMember properties are serialized under DataContract, and here that is all of them.
    /// </summary>
    [DataContract()]
    public class AccountBudgetSetDecorator : Decorator<AccountBudgetSet>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// No state is copied from inner; all reads and writes go through it, so the decorator and
        /// the entity always agree.
        /// </summary>
        public AccountBudgetSetDecorator(AccountBudgetSet inner)
                : base(inner)
        {}
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long AccountBudgetSetID
        {
            get
            {
                return Inner.AccountBudgetSetID;
            }
            set
            {
                if (Inner.AccountBudgetSetID != value)
                {
                    NotifyPropertyChanging("AccountBudgetSetID");
                    Inner.AccountBudgetSetID = value;
                    NotifyPropertyChanged("AccountBudgetSetID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string DisplayName
        {
            get
            {
                return Inner.DisplayName;
            }
            set
            {
                // Compared by text; null and an empty string are different values, so switching
                // between them raises both events.
                if (Inner.DisplayName != value)
                {
                    NotifyPropertyChanging("DisplayName");
                    Inner.DisplayName = value;
                    NotifyPropertyChanged("DisplayName");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual bool IsDefault
        {
            get
            {
                return Inner.IsDefault;
            }
            set
            {
                // For a bool the check passes only on a real flip, so assigning true twice
                // notifies once.
                if (Inner.IsDefault != value)
                {
                    NotifyPropertyChanging("IsDefault");
                    Inner.IsDefault = value;
                    NotifyPropertyChanged("IsDefault");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                // The setter only updates the flag and announces it; the class itself does nothing
                // further when IsDeleted turns true.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // The reference comparison means any new array counts as a change, even one with
                // identical bytes.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                // DateTime values with equal ticks but different Kind compare equal and are not
                // written.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string CreatedBy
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
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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

        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid comparison is by value, so assigning a fresh Guid with the same bytes is
                // treated as no change.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }  
    }
}
