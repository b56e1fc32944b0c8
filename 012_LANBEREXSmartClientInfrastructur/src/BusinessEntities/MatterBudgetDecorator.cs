/*
 * Wraps a MatterBudget and exposes each of its columns, plus its AccountBudget and Matter
 * references, as properties that read and write the wrapped entity through Inner; the decorator
 * holds no values of its own. Each setter first compares the new value with the current one. Only
 * when they differ does it call NotifyPropertyChanging with the property's name, write Inner, then
 * call NotifyPropertyChanged with the same name. The scalar columns carry DataMember, the two
 * references do not, and every property carries XmlIgnore. Setting either reference also rewrites
 * its matching ID column, so the reference and its key move together when changed that way.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class MatterBudgetDecorator : Decorator<MatterBudget>
    {
        
        /// <summary>
        /// The MatterBudget passed in is handed to the base constructor as it is, and every
        /// property below then reaches it only through Inner.
        /// </summary>
        public MatterBudgetDecorator(MatterBudget inner) : base(inner)
        {
        }

        [DataMember]
        [XmlIgnore]
        public virtual long MatterBudgetID
        {
            get => Inner.MatterBudgetID;
            set
            {
                // An equal value ends the setter at once, so assigning 7 to an ID that already
                // holds 7 makes neither notify call and leaves Inner untouched.
                if (Inner.MatterBudgetID != value)
                {
                    NotifyPropertyChanging("MatterBudgetID");
                    Inner.MatterBudgetID = value;
                    NotifyPropertyChanged("MatterBudgetID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long MatterID
        {
            get => Inner.MatterID;
            set
            {
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long BudgetID
        {
            get => Inner.BudgetID;
            // Writing BudgetID on its own leaves AccountBudget as it was, so the key and the
            // reference can then point at different budgets.
            set
            {
                if (Inner.BudgetID != value)
                {
                    NotifyPropertyChanging("BudgetID");
                    Inner.BudgetID = value;
                    NotifyPropertyChanged("BudgetID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get => Inner.Timestamp;
            set
            {
                // On byte[] the != test compares references. A fresh array with the same bytes
                // counts as a change and raises both calls, while editing bytes inside the current
                // array never reaches this setter.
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
            get => Inner.CreatedOn;
            set
            {
                // DateTime equality looks only at ticks, so two values that differ just in Kind
                // count as equal and nothing is written.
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
        public virtual string CreatedBy
        {
            get => Inner.CreatedBy;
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
            get => Inner.LastUpdatedOn;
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
        public virtual string LastUpdatedBy
        {
            get => Inner.LastUpdatedBy;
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
        public virtual Guid UniqueID
        {
            get => Inner.UniqueID;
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

        [XmlIgnore]
        public virtual AccountBudget AccountBudget
        {
            get => Inner.AccountBudget;
            set
            {
                if (Inner.AccountBudget != value)
                {
                    NotifyPropertyChanging("AccountBudget");
                    Inner.AccountBudget = value;
                    // The key is written straight to Inner.BudgetID rather than through the
                    // BudgetID setter, so the notify calls carry only the name AccountBudget. A
                    // budget whose AccountBudgetID is 42 leaves BudgetID at 42, and null leaves it
                    // at 0.
                    Inner.BudgetID = value == null ? 0 : value.AccountBudgetID;
                    NotifyPropertyChanged("AccountBudget");
                }
            }
        }
        
        [XmlIgnore]
        public virtual Matter Matter
        {
            get => Inner.Matter;
            set
            {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    // This works like AccountBudget. A Matter with MatterID 5 sets MatterID to 5,
                    // null sets it to 0, and the name MatterID is never passed to the notify
                    // calls.
                    Inner.MatterID = value == null ? 0 : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

    }
}
