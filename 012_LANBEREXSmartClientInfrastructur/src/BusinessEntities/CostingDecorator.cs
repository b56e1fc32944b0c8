/*
 * Wraps a Costing and exposes each of its values as a property that reads from and writes to the
 * wrapped object through Inner. A setter stores a value only when it differs from the current one.
 * It calls NotifyPropertyChanging just before the store and NotifyPropertyChanged just after, both
 * with the property's name. The decorator keeps no state of its own.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Only the members marked DataMemberAttribute are written by the data-contract serializer
    /// under DataContractAttribute. XmlIgnoreAttribute on every property keeps the XmlSerializer
    /// from writing any of this class's properties.
    /// </summary>
    [DataContractAttribute]
    public class CostingDecorator : Decorator<LANBEREX.Infrastructure.Domain.Costing>
    {
        /// <summary>
        /// Passes the wrapped costing to the base class; every property below works on it through
        /// Inner, so changes made here show on that Costing wherever else it is held.
        /// </summary>
        public CostingDecorator(LANBEREX.Infrastructure.Domain.Costing inner) : base(inner) {}

        #region DataMembers

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long CostingID
        {
            get { return Inner.CostingID; }
            set
            {
                // Assigning the current CostingID, for example 9 over 9, skips both notifications
                // and the store.
                if (Inner.CostingID != value)
                {
                    NotifyPropertyChanging("CostingID");
                    Inner.CostingID = value;
                    NotifyPropertyChanged("CostingID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string JobTitle
        {
            get { return Inner.JobTitle; }
            set
            {
                // String != compares characters, so an equal JobTitle in a different string object
                // raises nothing, while null and an empty title count as different.
                if (Inner.JobTitle != value)
                {
                    NotifyPropertyChanging("JobTitle");
                    Inner.JobTitle = value;
                    NotifyPropertyChanged("JobTitle");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual decimal HourlyCost
        {
            get { return Inner.HourlyCost; }
            set
            {
                // Decimal equality ignores scale: with HourlyCost at 25.0m, assigning 25.00m
                // compares equal, so nothing is stored and the old scale stays. No range check is
                // made, so a negative cost is stored as given.
                if (Inner.HourlyCost != value)
                {
                    NotifyPropertyChanging("HourlyCost");
                    Inner.HourlyCost = value;
                    NotifyPropertyChanged("HourlyCost");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime EffectiveFrom
        {
            get { return Inner.EffectiveFrom; }
            set
            {
                // DateTime equality compares ticks only, so an EffectiveFrom that differs from the
                // stored one just in Kind is not stored and raises nothing.
                if (Inner.EffectiveFrom != value)
                {
                    NotifyPropertyChanging("EffectiveFrom");
                    Inner.EffectiveFrom = value;
                    NotifyPropertyChanged("EffectiveFrom");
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
                // Byte arrays compare by reference here, so a new array holding the same bytes
                // still replaces the stored one and notifies.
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
    }
}
