/*
 * Wraps an AccountBudget entity so that each of its fields can be read and edited through
 * properties that raise change notices. Every getter returns the wrapped Inner object's value.
 * Every setter compares the new value with the current one and acts only when they differ: it
 * calls NotifyPropertyChanging, writes to Inner, then calls NotifyPropertyChanged. The scalar
 * fields carry DataMember, while the Account reference and the two budget sets carry only
 * XmlIgnore. Setting Account also rewrites AccountID on the wrapped entity in the same step.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{ 
    /// <summary>
    /// DataContract makes serialization opt-in, so DataContractSerializer writes only the
    /// DataMember properties, and Account, EmployeeBudgets and MatterBudgets stay out of the
    /// contract. XmlIgnore on every property keeps XmlSerializer from writing any of them.
    /// </summary>
    [DataContract()]
    public class AccountBudgetDecorator : Decorator<AccountBudget>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The decorator keeps no copies of these values; every property goes straight to the given
        /// inner object. Edits made to that object by other code therefore show through the getters
        /// without raising any notification.
        /// </summary>
        public AccountBudgetDecorator(AccountBudget inner)
                : base(inner)
        {}
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long AccountBudgetID
        {
            get
            {
                return Inner.AccountBudgetID;
            }
            set
            {
                // When the value is unchanged the setter does nothing, so assigning the current ID
                // raises neither event.
                if (Inner.AccountBudgetID != value)
                {
                    // The changing notice goes out while Inner still holds the old value, and the
                    // changed notice goes out after the write. Swapping them would let handlers
                    // see the wrong value.
                    NotifyPropertyChanging("AccountBudgetID");
                    Inner.AccountBudgetID = value;
                    NotifyPropertyChanged("AccountBudgetID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> AccountID
        {
            get
            {
                return Inner.AccountID;
            }
            set
            {
                // The lifted == on nullable longs treats two nulls as equal and null against a
                // number as different. Setting 5 while AccountID is null notifies; setting null
                // while it is already null does nothing.
                if (!((Inner.AccountID == value)))
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> AccountBudgetSetID
        {
            get
            {
                return Inner.AccountBudgetSetID;
            }
            set
            {
                if (!((Inner.AccountBudgetSetID == value)))
                {
                    NotifyPropertyChanging("AccountBudgetSetID");
                    Inner.AccountBudgetSetID = value;
                    NotifyPropertyChanged("AccountBudgetSetID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string PeriodType
        {
            get
            {
                return Inner.PeriodType;
            }
            set
            {
                // String != compares text, so assigning a different string instance with the same
                // characters raises no events.
                if (Inner.PeriodType != value)
                {
                    NotifyPropertyChanging("PeriodType");
                    Inner.PeriodType = value;
                    NotifyPropertyChanged("PeriodType");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime Period
        {
            get
            {
                return Inner.Period;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // (local versus UTC with the same ticks) counts as unchanged and is not stored.
                if (Inner.Period != value)
                {
                    NotifyPropertyChanging("Period");
                    Inner.Period = value;
                    NotifyPropertyChanged("Period");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual decimal Value
        {
            get
            {
                return Inner.Value;
            }
            set
            {
                // Decimal equality ignores scale: with Value at 1.0, assigning 1.00 is seen as
                // equal, so nothing is written and the stored scale stays 1.0.
                if (Inner.Value != value)
                {
                    NotifyPropertyChanging("Value");
                    Inner.Value = value;
                    NotifyPropertyChanged("Value");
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
                // Arrays are compared by reference. A new array holding the same bytes is still
                // written and announced, while changing bytes inside the current array passes
                // through no setter and raises nothing.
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
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> DivisionID
        {
            get
            {
                return Inner.DivisionID;
            }
            set
            {
                // Same lifted comparison as AccountID: null to null is no change, and null to a
                // number is a change.
                if (!((Inner.DivisionID == value)))
                {
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value;
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }  
    
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> CostCentreID
        {
            get
            {
                return Inner.CostCentreID;
            }
            set
            {
                if (!((Inner.CostCentreID == value)))
                {
                    NotifyPropertyChanging("CostCentreID");
                    Inner.CostCentreID = value;
                    NotifyPropertyChanged("CostCentreID");
                }
            }
        }  
    
        /// <summary>
        /// Without DataMember this reference is not part of the decorator's data contract; it is
        /// reachable only through the wrapped entity.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual Account Account
        {
            get
            {
               return Inner.Account;
            }
            set
            {
                // Only a reference that compares different gets past this check, so both the
                // reference and the key below are left alone when the same account is assigned
                // again.
                if (Inner.Account != value)
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // Keeps the key in step with the reference: null clears AccountID, and
                    // otherwise AccountID takes the new account's AccountID. The write goes
                    // straight to Inner, so listeners get only the "Account" notice and no
                    // separate "AccountID" notice.
                    Inner.AccountID = value == null ? null : value.AccountID;
                    NotifyPropertyChanged("Account");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual ObservableSet<EmployeeBudget> EmployeeBudgets
        {
            get
            {
               return Inner.EmployeeBudgets;
            }
            set
            {
                // Only replacing the whole set passes through here. Adding or removing items in
                // the current set is handled by the set itself and raises no "EmployeeBudgets"
                // notice from this class.
                if (Inner.EmployeeBudgets != value)
                {
                    NotifyPropertyChanging("EmployeeBudgets");
                    Inner.EmployeeBudgets = value;
                    NotifyPropertyChanged("EmployeeBudgets");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual ObservableSet<MatterBudget> MatterBudgets
        {
            get
            {
               return Inner.MatterBudgets;
            }
            set
            {
                // As with EmployeeBudgets, the check is on the set instance, so reassigning the
                // same set is ignored whatever its contents.
                if (Inner.MatterBudgets != value)
                {
                    NotifyPropertyChanging("MatterBudgets");
                    Inner.MatterBudgets = value;
                    NotifyPropertyChanged("MatterBudgets");
                }
            }
        }
    }
}
