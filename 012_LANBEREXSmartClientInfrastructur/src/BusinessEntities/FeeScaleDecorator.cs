/*
 * Wraps one FeeScale domain object and exposes its fields as properties that read and write
 * straight through to Inner, so the decorator keeps no copy of the data. Every setter first
 * compares the incoming value with the stored one. Only when they differ does it raise the
 * changing notification, store the value and then raise the changed notification, in that order.
 * Listeners therefore see the old value during the first event and the new value during the
 * second. The notification helpers and the IEditableObject members are not defined in this class,
 * so they are inherited from Decorator.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Because the class carries DataContract, DataContractSerializer writes only members marked
    /// DataMember. XmlIgnore on every property keeps XmlSerializer from writing any of them.
    /// </summary>
    [DataContract]
    public class FeeScaleDecorator : Decorator<FeeScale>,
                                              System.ComponentModel.INotifyPropertyChanging,
                                              System.ComponentModel.INotifyPropertyChanged,
                                              System.ComponentModel.IEditableObject
    {

        #region Constructor

        /// <summary>
        /// The wrapped FeeScale is handed to the base and read back through Inner by every getter
        /// and setter, so edits made here land on that same object.
        /// </summary>
        public FeeScaleDecorator(FeeScale inner) : base(inner) 
        {
        }

        #endregion


        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long FeeScaleID
        {
            get { return Inner.FeeScaleID; }
            set
            {
                // Assigning the ID it already holds raises no events at all; only a different
                // number goes through the changing, store and changed sequence.
                if (Inner.FeeScaleID != value)
                {
                    NotifyPropertyChanging("FeeScaleID");
                    Inner.FeeScaleID = value;
                    NotifyPropertyChanged("FeeScaleID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string ScaleName
        {
            get { return Inner.ScaleName; }
            set
            {
                // String inequality compares characters, so null and an empty string count as
                // different: changing ScaleName from null to "" raises both notifications.
                if (Inner.ScaleName != value)
                {
                    NotifyPropertyChanging("ScaleName");
                    Inner.ScaleName = value;
                    NotifyPropertyChanged("ScaleName");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string Definition
        {
            get { return Inner.Definition; }
            set
            {
                if (Inner.Definition != value)
                {
                    NotifyPropertyChanging("Definition");
                    Inner.Definition = value;
                    NotifyPropertyChanged("Definition");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string EffectiveFrom
        {
            // EffectiveFrom is held as text here, so nothing parses or checks it as a date; any
            // string is stored as given.
            get { return Inner.EffectiveFrom; }
            set
            {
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
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Arrays are compared by reference. A new array holding the same bytes counts as a
                // change and fires events, while editing bytes inside the current array never
                // reaches this setter.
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
                // DateTime equality compares ticks only and ignores Kind. A value with equal ticks
                // but a different Kind is treated as unchanged, so the stored Kind stays as it
                // was.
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
                // Guid inequality compares all 16 bytes, so only a genuinely different identifier
                // triggers the notifications.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// There is no DataMember here, so the set is left out of data-contract output. Only
        /// replacing the whole set fires notifications; adding or removing items inside it does not
        /// pass through this setter.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<TaskTypeFeeScale> TaskTypeFeeScales
        {
            get { return Inner.TaskTypeFeeScales; }
            set
            {
                if (Inner.TaskTypeFeeScales != value)
                {
                    NotifyPropertyChanging("TaskTypeFeeScales");
                    Inner.TaskTypeFeeScales = value;
                    NotifyPropertyChanged("TaskTypeFeeScales");
                }
            }
        }
        #endregion
    }
}
