/*
 * Wraps a TaskTypeFeeScale domain entity so that reads and writes go straight through to the
 * inherited Inner object, while each setter raises a changing and a changed notification around
 * the write. A setter does nothing when the new value equals the current one. The scalar keys,
 * audit fields, Timestamp and UniqueID are data members. The FeeScale and TaskType object
 * references are not data members, and assigning either one also rewrites its matching ID so the
 * two stay in step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Xml.Serialization;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Decorator class for TaskTypeFeeScale
    /// </summary>
    [DataContract]
    public class TaskTypeFeeScaleDecorator : LANBEREX.SmartClient.Infrastructure.Interface.Decorator<LANBEREX.Infrastructure.Domain.TaskTypeFeeScale>, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The decorator keeps no values of its own, so every property reflects the entity passed
        /// here. Edits made on that entity directly are visible through the getters but raise no
        /// notifications from this class.
        /// </summary>
        public TaskTypeFeeScaleDecorator(LANBEREX.Infrastructure.Domain.TaskTypeFeeScale inner) : base(inner)
        {
        }

		#region /// <summary> TaskTypeFeeScaleDecorator related property changes  ///

        /// <summary>
        /// TaskTypeFeeScaleID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long TaskTypeFeeScaleID
        {
            get
            {
                return Inner.TaskTypeFeeScaleID;
            }
            set
            {
                // The equality guard means assigning the current value again fires no events. Only
                // real changes reach listeners.
                if (Inner.TaskTypeFeeScaleID != value)
                {
                    // Changing fires before the write, so a handler that reads the property
                    // through the getter still sees the old value.
                    NotifyPropertyChanging("TaskTypeFeeScaleID");
                    Inner.TaskTypeFeeScaleID = value;
                    // Changed fires only after the write, so handlers now read the new value.
                    NotifyPropertyChanged("TaskTypeFeeScaleID");
                }
            }
        }

        /// <summary>
        /// FeeScaleID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long FeeScaleID
        {
            get
            {
                return Inner.FeeScaleID;
            }
            set
            {
                if (Inner.FeeScaleID != value)
                {
                    NotifyPropertyChanging("FeeScaleID");
                    // Writing the ID alone leaves Inner.FeeScale untouched, so the ID and the
                    // referenced object can disagree until FeeScale is assigned.
                    Inner.FeeScaleID = value;
                    NotifyPropertyChanged("FeeScaleID");
                }
            }
        }

        /// <summary>
        /// FeeScaleItemID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string FeeScaleItemID
        {
            get
            {
                return Inner.FeeScaleItemID;
            }
            set
            {
                // String != compares contents, so an equal but separate string raises nothing.
                // Changing null to an empty string does count as a change.
                if (Inner.FeeScaleItemID != value)
                {
                    NotifyPropertyChanging("FeeScaleItemID");
                    Inner.FeeScaleItemID = value;
                    NotifyPropertyChanged("FeeScaleItemID");
                }
            }
        }

        /// <summary>
        /// TaskTypeID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long TaskTypeID
        {
            get
            {
                return Inner.TaskTypeID;
            }
            set
            {
                if (Inner.TaskTypeID != value)
                {
                    NotifyPropertyChanging("TaskTypeID");
                    Inner.TaskTypeID = value;
                    NotifyPropertyChanged("TaskTypeID");
                }
            }
        }

        /// <summary>
        /// Timestamp
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Array != compares references. A new array holding the same bytes still notifies,
                // while editing the current array in place raises nothing.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// CreatedOn
        /// </summary>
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
                // DateTime equality compares ticks and ignores Kind, so the same clock value with
                // only a different Kind is treated as unchanged.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// CreatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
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

        /// <summary>
        /// LastUpdatedOn
        /// </summary>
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

        /// <summary>
        /// LastUpdatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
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

        /// <summary>
        /// UniqueID
        /// </summary>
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
                // Guid compares by value, so a separately built Guid with identical bytes is no
                // change.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// FeeScale
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.FeeScale FeeScale
        {
            // Without DataMember this reference is left out of the data contract, and only
            // FeeScaleID carries the link when serialized.
            get
            {
                return Inner.FeeScale;
            }
            set
            {
                if (Inner.FeeScale != value)
                {
                    NotifyPropertyChanging("FeeScale");
                    Inner.FeeScale = value;
                    // This keeps the foreign key matching the object. Assigning a FeeScale whose
                    // FeeScaleID is 7 sets FeeScaleID to 7, and assigning null sets it to 0.
                    Inner.FeeScaleID = value == null ? 0 : value.FeeScaleID;
                    // Only "FeeScale" is announced, although FeeScaleID may also have changed, so
                    // listeners watching FeeScaleID alone are not told.
                    NotifyPropertyChanged("FeeScale");
                }
            }
        }

        /// <summary>
        /// TaskType
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.TaskType TaskType
        {
            get
            {
                return Inner.TaskType;
            }
            set
            {
                if (Inner.TaskType != value)
                {
                    NotifyPropertyChanging("TaskType");
                    Inner.TaskType = value;
                    // Same sync as FeeScale. A TaskType with TaskTypeID 12 sets TaskTypeID to 12,
                    // null sets 0, and only "TaskType" is announced.
                    Inner.TaskTypeID = value == null ? 0 : value.TaskTypeID;
                    NotifyPropertyChanged("TaskType");
                }
            }
        }

		#endregion
    }
}
