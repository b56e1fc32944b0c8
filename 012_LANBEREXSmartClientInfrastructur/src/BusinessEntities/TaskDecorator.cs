/*
 * Wraps a domain task object so that a bound user interface can edit it and be told of each
 * change. Each property reads straight from the wrapped object. When a property is set to a
 * different value, it raises a changing notice, writes the wrapped object, then raises a changed
 * notice, using helpers inherited from the base class. Scalar fields are marked for data contract
 * serialization and hidden from XmlSerializer, while related entities and collections are hidden
 * from both. Setting a related entity also rewrites its matching foreign-key field on the wrapped
 * object, keeping the two in step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using InfraDomain = LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The class declares none of the members of INotifyPropertyChanging, INotifyPropertyChanged or
    /// IEditableObject, so they come from the Decorator base class, which also supplies Inner and
    /// the two Notify helpers. Because the class carries [DataContract], DataContractSerializer
    /// writes only the members marked [DataMember].
    /// </summary>
    [DataContract]
    public class TaskDecorator :
        Decorator<InfraDomain.Task>,
        INotifyPropertyChanging,
        INotifyPropertyChanged,
        IEditableObject
    {
        /// <summary>
        /// Hands the wrapped task to the base class. No values are copied into this class; every
        /// property below reads and writes through the base's Inner.
        /// </summary>
        public TaskDecorator(InfraDomain.Task inner)
            : base(inner)
        {
        }

    #region Properties
        /// <summary>
        /// [DataMember] puts the value into data contract serialization, and [XmlIgnore] keeps
        /// XmlSerializer from writing it; every scalar property below carries the same pair. The
        /// property is virtual, so a subclass can replace the getter or setter.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public long TaskID
        {
            get
            {
                // Nothing is cached here, so a read always reflects the wrapped task, including
                // changes made on it directly, which raise no notice through this class.
                return Inner.TaskID;
            }
            set
            {
                // The guard means assigning the current value raises no events at all. For
                // example, if TaskID is 7, assigning 7 again fires nothing, while assigning 8
                // fires both notices.
                if (Inner.TaskID != value)
                {
                    // The changing notice goes out before the write, so listeners can still read
                    // the old value from this object.
                    NotifyPropertyChanging("TaskID");
                    Inner.TaskID = value;
                    // The changed notice follows the write, so a handler that reads TaskID sees
                    // the new value.
                    NotifyPropertyChanged("TaskID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public short TaskType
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
                    NotifyPropertyChanged("TaskType");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<long> MatterID
        {
            get
            {
                return Inner.MatterID;
            }
            set
            {
                // Nullable longs use lifted comparison. Null against null counts as equal and
                // raises nothing, while null against 5, or 5 against null, counts as a change.
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<long> EmployeeID
        {
            get
            {
                return Inner.EmployeeID;
            }
            set
            {
                if (Inner.EmployeeID != value)
                {
                    NotifyPropertyChanging("EmployeeID");
                    Inner.EmployeeID = value;
                    NotifyPropertyChanged("EmployeeID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<long> WorkItemTaskTypeID
        {
            get
            {
                return Inner.WorkItemTaskTypeID;
            }
            set
            {
                // This setter writes only the ID and does not touch WorkItemTaskType, so the ID
                // and the related entity can disagree until WorkItemTaskType is set.
                if (Inner.WorkItemTaskTypeID != value)
                {
                    NotifyPropertyChanging("WorkItemTaskTypeID");
                    Inner.WorkItemTaskTypeID = value;
                    NotifyPropertyChanged("WorkItemTaskTypeID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string Title
        {
            get
            {
                return Inner.Title;
            }
            set
            {
                // String != compares contents ordinally, so an equal string held in a different
                // instance raises nothing. Null and the empty string still count as different
                // values.
                if (Inner.Title != value)
                {
                    NotifyPropertyChanging("Title");
                    Inner.Title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.DateTime DueOn
        {
            get
            {
                return Inner.DueOn;
            }
            set
            {
                // DateTime comparison looks only at ticks. Two values with equal ticks but a
                // different Kind are treated as equal and raise no notice.
                if (Inner.DueOn != value)
                {
                    NotifyPropertyChanging("DueOn");
                    Inner.DueOn = value;
                    NotifyPropertyChanged("DueOn");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<System.DateTime> RemindOn
        {
            get
            {
                return Inner.RemindOn;
            }
            set
            {
                // Clearing the reminder time from a value to null counts as a change, but
                // assigning null when it is already null does nothing.
                if (Inner.RemindOn != value)
                {
                    NotifyPropertyChanging("RemindOn");
                    Inner.RemindOn = value;
                    NotifyPropertyChanged("RemindOn");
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
        virtual public short TaskStatus
        {
            get
            {
                return Inner.TaskStatus;
            }
            set
            {
                if (Inner.TaskStatus != value)
                {
                    NotifyPropertyChanging("TaskStatus");
                    Inner.TaskStatus = value;
                    NotifyPropertyChanged("TaskStatus");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public int WorkflowTaskID
        {
            get
            {
                return Inner.WorkflowTaskID;
            }
            set
            {
                if (Inner.WorkflowTaskID != value)
                {
                    NotifyPropertyChanging("WorkflowTaskID");
                    Inner.WorkflowTaskID = value;
                    NotifyPropertyChanged("WorkflowTaskID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public long AssignerEmployeeID
        {
            get
            {
                return Inner.AssignerEmployeeID;
            }
            set
            {
                if (Inner.AssignerEmployeeID != value)
                {
                    NotifyPropertyChanging("AssignerEmployeeID");
                    Inner.AssignerEmployeeID = value;
                    NotifyPropertyChanged("AssignerEmployeeID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<long> ClientID
        {
            get
            {
                return Inner.ClientID;
            }
            set
            {
                if (Inner.ClientID != value)
                {
                    NotifyPropertyChanging("ClientID");
                    Inner.ClientID = value;
                    NotifyPropertyChanged("ClientID");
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
                // Arrays compare by reference here. A new array holding the same bytes still
                // counts as a change and raises both notices, while altering bytes inside the
                // current array raises nothing.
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
        virtual public System.Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid equality compares the full identifier, so only a different value triggers
                // notices.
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
        virtual public System.Nullable<System.DateTime> EndDate
        {
            get
            {
                return Inner.EndDate;
            }
            set
            {
                if (Inner.EndDate != value)
                {
                    NotifyPropertyChanging("EndDate");
                    Inner.EndDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<int> AppointmentType
        {
            get
            {
                return Inner.AppointmentType;
            }
            set
            {
                if (Inner.AppointmentType != value)
                {
                    NotifyPropertyChanging("AppointmentType");
                    Inner.AppointmentType = value;
                    NotifyPropertyChanged("AppointmentType");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<bool> AllDay
        {
            get
            {
                return Inner.AllDay;
            }
            set
            {
                // A nullable bool has three states, and a move between null, false and true in any
                // direction is a change; for example, false to null raises both notices.
                if (Inner.AllDay != value)
                {
                    NotifyPropertyChanging("AllDay");
                    Inner.AllDay = value;
                    NotifyPropertyChanged("AllDay");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<long> Label
        {
            get
            {
                return Inner.Label;
            }
            set
            {
                if (Inner.Label != value)
                {
                    NotifyPropertyChanging("Label");
                    Inner.Label = value;
                    NotifyPropertyChanged("Label");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string RecurrenceInfo
        {
            get
            {
                return Inner.RecurrenceInfo;
            }
            set
            {
                if (Inner.RecurrenceInfo != value)
                {
                    NotifyPropertyChanging("RecurrenceInfo");
                    Inner.RecurrenceInfo = value;
                    NotifyPropertyChanged("RecurrenceInfo");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string ReminderInfo
        {
            get
            {
                return Inner.ReminderInfo;
            }
            set
            {
                if (Inner.ReminderInfo != value)
                {
                    NotifyPropertyChanging("ReminderInfo");
                    Inner.ReminderInfo = value;
                    NotifyPropertyChanged("ReminderInfo");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public string Location
        {
            get
            {
                return Inner.Location;
            }
            set
            {
                if (Inner.Location != value)
                {
                    NotifyPropertyChanging("Location");
                    Inner.Location = value;
                    NotifyPropertyChanged("Location");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        virtual public System.Nullable<int> Status
        {
            get
            {
                return Inner.Status;
            }
            set
            {
                if (Inner.Status != value)
                {
                    NotifyPropertyChanging("Status");
                    Inner.Status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// Hidden from XmlSerializer and, lacking [DataMember], also left out of data contract
        /// serialization. The same holds for every related entity and collection below.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.Employee AssignerEmployee
        {
            get
            {
                return Inner.AssignerEmployee;
            }
            set
            {
                // The guard compares only the entity. If AssignerEmployeeID was changed
                // separately, assigning the same employee again will not rewrite the ID.
                if (Inner.AssignerEmployee != value)
                {
                    NotifyPropertyChanging("AssignerEmployee");
                    Inner.AssignerEmployee = value;
                    // Keeps the foreign key in step with the entity. The decorator exposes
                    // AssignerEmployeeID as a non-nullable long, so clearing the employee writes 0
                    // rather than null, while an employee whose EmployeeID is 12 writes 12.
                    Inner.AssignerEmployeeID = value == null ? 0 : value.EmployeeID;
                    // Only the AssignerEmployee name is announced, and the ID written above gets
                    // no notice of its own. A listener bound to AssignerEmployeeID must therefore
                    // also watch AssignerEmployee.
                    NotifyPropertyChanged("AssignerEmployee");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.Client Client
        {
            get
            {
                return Inner.Client;
            }
            set
            {
                if (Inner.Client != value)
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // Unlike AssignerEmployeeID, ClientID is nullable, so clearing the client
                    // writes null, and a client whose ClientID is 42 writes 42. The ID is written
                    // between the two notices, so during the changing notice both Client and
                    // ClientID still hold their old values.
                    Inner.ClientID = value == null ? null : value.ClientID;
                    NotifyPropertyChanged("Client");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.Employee Employee
        {
            get
            {
                return Inner.Employee;
            }
            set
            {
                if (Inner.Employee != value)
                {
                    NotifyPropertyChanging("Employee");
                    Inner.Employee = value;
                    // Same pairing as Client: EmployeeID follows the new employee or becomes null,
                    // and only the Employee name is announced.
                    Inner.EmployeeID = value == null ? null : value.EmployeeID;
                    NotifyPropertyChanged("Employee");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.ObservableSet<InfraDomain.ReminderEvent> Events
        {
            get
            {
                return Inner.Events;
            }
            set
            {
                // Replaces the whole collection and notifies under Events. Adding or removing
                // items inside the set goes through the set itself and raises nothing from this
                // setter.
                if (Inner.Events != value)
                {
                    NotifyPropertyChanging("Events");
                    Inner.Events = value;
                    NotifyPropertyChanged("Events");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.Matter Matter
        {
            get
            {
                return Inner.Matter;
            }
            set
            {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    // Keeps MatterID matched to the new matter, or null when cleared. The MatterID
                    // property's own notices are not raised by this path.
                    Inner.MatterID = value == null ? null : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        virtual public InfraDomain.TaskType WorkItemTaskType
        {
            get
            {
                return Inner.WorkItemTaskType;
            }
            set
            {
                if (Inner.WorkItemTaskType != value)
                {
                    NotifyPropertyChanging("WorkItemTaskType");
                    Inner.WorkItemTaskType = value;
                    // The ID is taken from the task type's TaskTypeID rather than from a field of
                    // the same name, so the task's key matches the task type's own key.
                    Inner.WorkItemTaskTypeID = value == null ? null : value.TaskTypeID;
                    NotifyPropertyChanged("WorkItemTaskType");
                }
            }
        }


        #endregion
    }
}
