/*
 * Wraps an InterestRateBand and exposes its fields as pass-through properties on Inner. Setters
 * ignore values equal to the current one. Otherwise they raise the changing notification, store
 * the value and raise the changed notification. Nothing here validates the rate, the starting
 * amount or the date, and nothing compares one band with another. All properties are marked
 * DataMember and XmlIgnore.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class InterestRateBandDecorator : Decorator<InterestRateBand>,
                                              System.ComponentModel.INotifyPropertyChanging,
                                              System.ComponentModel.INotifyPropertyChanged,
                                              System.ComponentModel.IEditableObject
    {

        #region Constructor

        /// <summary>
        /// The InterestRateBand handed in becomes Inner; property writes modify that object
        /// directly.
        /// </summary>
        public InterestRateBandDecorator(InterestRateBand inner) : base(inner) 
        {
        }

        #endregion


        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long InterestRateBandID
        {
            get { return Inner.InterestRateBandID; }
            set
            {
                if (Inner.InterestRateBandID != value)
                {
                    NotifyPropertyChanging("InterestRateBandID");
                    Inner.InterestRateBandID = value;
                    NotifyPropertyChanged("InterestRateBandID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual decimal InterestRate
        {
            get { return Inner.InterestRate; }
            set
            {
                // Decimal comparison ignores trailing zeros, so setting 5.0m over 5.00m raises no
                // events and leaves the stored scale unchanged.
                if (Inner.InterestRate != value)
                {
                    NotifyPropertyChanging("InterestRate");
                    Inner.InterestRate = value;
                    NotifyPropertyChanged("InterestRate");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual decimal FromAmount
        {
            get { return Inner.FromAmount; }
            set
            {
                // FromAmount is stored as given; negative values or values out of order with other
                // bands are not rejected here.
                if (Inner.FromAmount != value)
                {
                    NotifyPropertyChanging("FromAmount");
                    Inner.FromAmount = value;
                    NotifyPropertyChanged("FromAmount");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime? EffectiveFrom
        {
            get { return Inner.EffectiveFrom; }
            set
            {
                // Nullable DateTime uses lifted comparison. Null to a date or a date to null
                // notifies, while two nulls are equal. Two dates differing only in Kind also
                // compare equal.
                if (Inner.EffectiveFrom != value)
                {
                    NotifyPropertyChanging("EffectiveFrom");
                    Inner.EffectiveFrom = value;
                    NotifyPropertyChanged("EffectiveFrom");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual short TargetType
        {
            get { return Inner.TargetType; }
            set
            {
                // TargetType is an unchecked short; every value is accepted as is.
                if (Inner.TargetType != value)
                {
                    NotifyPropertyChanging("TargetType");
                    Inner.TargetType = value;
                    NotifyPropertyChanged("TargetType");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Compared by reference, so only assigning a different array object fires the
                // notifications.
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

        [DataMember]
        [XmlIgnore]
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

        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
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

        [DataMember]
        [XmlIgnore]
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

        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                // Guid inequality is by value, so assigning the same identifier again leaves
                // listeners untouched.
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
