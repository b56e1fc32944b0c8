/*
 * Wraps a domain task type object so that bound editors can change it and be notified, following
 * the same pattern as TaskDecorator. Each getter reads the wrapped object, and each setter given a
 * different value raises a changing notice, writes the wrapped object, then raises a changed
 * notice. Scalar fields, including billing, tax and code fields, are marked for data contract
 * serialization and hidden from XmlSerializer. The four collections and the tax code entity are
 * hidden from both, and setting the tax code entity also rewrites its foreign key on the wrapped
 * object.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using InfraDomain = LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The change-notification and IEditableObject members come from the Decorator base, since this
    /// class declares none. [DataContract] limits DataContractSerializer to the [DataMember]
    /// properties.
    /// </summary>
    [DataContract]
    public class TaskTypeDecorator :
        Decorator<InfraDomain.TaskType>,
        INotifyPropertyChanging,
        INotifyPropertyChanged,
        IEditableObject
    {
        /// <summary>
        /// Passes the wrapped task type to the base. No values are copied, so all properties work
        /// against the base's Inner.
        /// </summary>
        public TaskTypeDecorator(InfraDomain.TaskType inner)
            : base(inner)
        {
        }

    #region Properties
        /// <summary>
        /// TaskDecorator copies this value into its WorkItemTaskTypeID when a task type is
        /// assigned, and that copy is a separate long. Changing TaskTypeID here afterwards leaves
        /// the value already held by such a task as it was.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public long TaskTypeID
        {
            get
            {
                return Inner.TaskTypeID;
            }
            set
            {
                // An equal value means no notices. Assigning 3 over 3 is silent, while 4 over 3
                // raises changing, then changed.
                if (Inner.TaskTypeID != value)
                {
                    NotifyPropertyChanging("TaskTypeID");
                    Inner.TaskTypeID = value;
                    NotifyPropertyChanged("TaskTypeID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string TaskTypeName
        {
            get
            {
                return Inner.TaskTypeName;
            }
            set
            {
                // Compared by ordinal, case-sensitive string contents. Reassigning the same text
                // raises nothing, but changing only the letter case counts as a change.
                if (Inner.TaskTypeName != value)
                {
                    NotifyPropertyChanging("TaskTypeName");
                    Inner.TaskTypeName = value;
                    NotifyPropertyChanged("TaskTypeName");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string Shortcut
        {
            get
            {
                return Inner.Shortcut;
            }
            set
            {
                if (Inner.Shortcut != value)
                {
                    NotifyPropertyChanging("Shortcut");
                    Inner.Shortcut = value;
                    NotifyPropertyChanged("Shortcut");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public bool IsSystem
        {
            get
            {
                return Inner.IsSystem;
            }
            set
            {
                // A plain bool, so a flip in either direction raises both notices. The setter
                // applies no checks of its own to this flag.
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    Inner.IsSystem = value;
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string Description
        {
            get
            {
                return Inner.Description;
            }
            set
            {
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");
                    Inner.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Compared by array reference. A fresh array with identical bytes is still
                // reported as a change, while writing into the existing array is not.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.DateTime CreatedOn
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
        [System.Xml.Serialization.XmlIgnore]
        virtual public string CreatedBy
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
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.DateTime LastUpdatedOn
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
        [System.Xml.Serialization.XmlIgnore]
        virtual public string LastUpdatedBy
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
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<short> BillingStatus
        {
            get
            {
                return Inner.BillingStatus;
            }
            set
            {
                // Nullable short: null to null is silent, and null to any number or back is a
                // change; for example, 2 to null raises both notices.
                if (Inner.BillingStatus != value)
                {
                    NotifyPropertyChanging("BillingStatus");
                    Inner.BillingStatus = value;
                    NotifyPropertyChanged("BillingStatus");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                // Flipping this flag only writes the wrapped object and notifies. This setter does
                // not remove the task type from any collection.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string TaskTypeCode
        {
            get
            {
                return Inner.TaskTypeCode;
            }
            set
            {
                if (Inner.TaskTypeCode != value)
                {
                    NotifyPropertyChanging("TaskTypeCode");
                    Inner.TaskTypeCode = value;
                    NotifyPropertyChanged("TaskTypeCode");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<long> TaxCodeDefinitionID
        {
            get
            {
                return Inner.TaxCodeDefinitionID;
            }
            set
            {
                // This setter writes only the ID and leaves TaxCodeDefinition unchanged, so the
                // two can disagree until the entity property is set.
                if (Inner.TaxCodeDefinitionID != value)
                {
                    NotifyPropertyChanging("TaxCodeDefinitionID");
                    Inner.TaxCodeDefinitionID = value;
                    NotifyPropertyChanged("TaxCodeDefinitionID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<short> ItemType
        {
            get
            {
                return Inner.ItemType;
            }
            set
            {
                if (Inner.ItemType != value)
                {
                    NotifyPropertyChanging("ItemType");
                    Inner.ItemType = value;
                    NotifyPropertyChanged("ItemType");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string Narration
        {
            get
            {
                return Inner.Narration;
            }
            set
            {
                if (Inner.Narration != value)
                {
                    NotifyPropertyChanging("Narration");
                    Inner.Narration = value;
                    NotifyPropertyChanged("Narration");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Guid UniqueID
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

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string UTBMSTaskCode
        {
            get
            {
                return Inner.UTBMSTaskCode;
            }
            set
            {
                if (Inner.UTBMSTaskCode != value)
                {
                    NotifyPropertyChanging("UTBMSTaskCode");
                    Inner.UTBMSTaskCode = value;
                    NotifyPropertyChanged("UTBMSTaskCode");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string UTBMSActivityCode
        {
            get
            {
                return Inner.UTBMSActivityCode;
            }
            set
            {
                // Uses the same ordinal string comparison as the other text fields, so null and
                // the empty string are different values here.
                if (Inner.UTBMSActivityCode != value)
                {
                    NotifyPropertyChanging("UTBMSActivityCode");
                    Inner.UTBMSActivityCode = value;
                    NotifyPropertyChanged("UTBMSActivityCode");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string UTBMSExpenseCode
        {
            get
            {
                return Inner.UTBMSExpenseCode;
            }
            set
            {
                if (Inner.UTBMSExpenseCode != value)
                {
                    NotifyPropertyChanging("UTBMSExpenseCode");
                    Inner.UTBMSExpenseCode = value;
                    NotifyPropertyChanged("UTBMSExpenseCode");
                }
            }
        }

        /// <summary>
        /// Written by neither serializer: it has no [DataMember] and carries [XmlIgnore]. The same
        /// holds for the other collections and for TaxCodeDefinition below.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.ObservableSet<InfraDomain.RateDefinition> RateDefinitions
        {
            get
            {
                return Inner.RateDefinitions;
            }
            set
            {
                // Only replacing the set itself raises notices. Items added to or removed from the
                // current set raise nothing from this setter.
                if (Inner.RateDefinitions != value)
                {
                    NotifyPropertyChanging("RateDefinitions");
                    Inner.RateDefinitions = value;
                    NotifyPropertyChanged("RateDefinitions");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.ObservableSet<InfraDomain.Task> Tasks
        {
            get
            {
                return Inner.Tasks;
            }
            set
            {
                // Replacing this set writes nothing to the tasks in either the old or the new set,
                // so their WorkItemTaskType and WorkItemTaskTypeID stay as they were.
                if (Inner.Tasks != value)
                {
                    NotifyPropertyChanging("Tasks");
                    Inner.Tasks = value;
                    NotifyPropertyChanged("Tasks");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.ObservableSet<InfraDomain.TaskTypeFeeScale> TaskTypeFeeScales
        {
            get
            {
                return Inner.TaskTypeFeeScales;
            }
            set
            {
                // Fee scales are swapped as a whole set, with notices under the TaskTypeFeeScales
                // name only.
                if (Inner.TaskTypeFeeScales != value)
                {
                    NotifyPropertyChanging("TaskTypeFeeScales");
                    Inner.TaskTypeFeeScales = value;
                    NotifyPropertyChanged("TaskTypeFeeScales");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.TaxCodeDefinition TaxCodeDefinition
        {
            get
            {
                return Inner.TaxCodeDefinition;
            }
            set
            {
                // The comparison is on the entity alone. Reassigning the current tax code leaves a
                // separately edited TaxCodeDefinitionID as it is.
                if (Inner.TaxCodeDefinition != value)
                {
                    NotifyPropertyChanging("TaxCodeDefinition");
                    Inner.TaxCodeDefinition = value;
                    // The foreign key follows the entity: a tax code whose TaxCodeDefinitionID is
                    // 9 writes 9, and clearing it writes null. The ID is set between the two
                    // notices, and only the TaxCodeDefinition name is announced, so listeners
                    // bound to TaxCodeDefinitionID should also watch this property.
                    Inner.TaxCodeDefinitionID = value == null ? null : value.TaxCodeDefinitionID;
                    NotifyPropertyChanged("TaxCodeDefinition");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.ObservableSet<InfraDomain.WorkItemEntry> WorkItemEntries
        {
            get
            {
                return Inner.WorkItemEntries;
            }
            set
            {
                if (Inner.WorkItemEntries != value)
                {
                    // As with the other collections, a whole-set swap is announced under
                    // WorkItemEntries. Nothing in this setter detaches or clears the previous set.
                    NotifyPropertyChanging("WorkItemEntries");
                    Inner.WorkItemEntries = value;
                    NotifyPropertyChanged("WorkItemEntries");
                }
            }
        }


        #endregion
    }
}
