/*
 * Wraps a WorkItemTag so that edits made through the wrapper raise property changing and changed
 * events for data binding. Each setter compares the new value with the wrapped object's current
 * one. Only when they differ does it raise PropertyChanging, write through to the inner object,
 * then raise PropertyChanged. Every getter reads straight from Inner. The scalar properties are
 * data contract members but are skipped by XML serialization, and Employee is neither.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.Xml.Serialization;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Serialized through its DataMember properties, which forward to Inner, so serializing the
    /// decorator captures the wrapped tag's current values.
    /// </summary>
    [DataContract]
    public class WorkItemTagDecorator : Decorator<WorkItemTag>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The wrapped tag is handed to the base, and every property below reads and writes it
        /// through Inner.
        /// </summary>
        public WorkItemTagDecorator(WorkItemTag inner)
            : base(inner)
        {
        }

        /// <summary>
        /// DataMember includes the value in data contract serialization, while XmlIgnore leaves it
        /// out of XmlSerializer output.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long WorkItemTagID
        {
            get { return Inner.WorkItemTagID; }
            // Raising changing before the write and changed after it lets listeners see the old
            // value first. Skipping equal values avoids events for no-op assignments, e.g. setting
            // 5 when it is already 5.
            set
            {
                if (Inner.WorkItemTagID != value)
                {
                    NotifyPropertyChanging("WorkItemTagID");
                    Inner.WorkItemTagID = value;
                    NotifyPropertyChanged("WorkItemTagID");
                }
            }
        }
                
        [DataMember]
        [XmlIgnore]
        public virtual long EmployeeID
        {
            get { return Inner.EmployeeID; }
            // Setting EmployeeID alone leaves Employee untouched, so the two can disagree until
            // Employee is assigned.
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
        [XmlIgnore]
        public virtual string Description
        {
            get { return Inner.Description; }
            set
            {
                // C# compares strings by value here, so assigning an equal string raises no
                // events.
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");
                    Inner.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }
                
        [DataMember]
        [XmlIgnore]
        public virtual bool IsAvailable
        {
            get { return Inner.IsAvailable; }
            set
            {
                if (Inner.IsAvailable != value)
                {
                    NotifyPropertyChanging("IsAvailable");
                    Inner.IsAvailable = value;
                    NotifyPropertyChanged("IsAvailable");
                }
            }
        }
                
        [DataMember]
        [XmlIgnore]
        public virtual bool IsActive
        {
            get { return Inner.IsActive; }
            set
            {
                if (Inner.IsActive != value)
                {
                    NotifyPropertyChanging("IsActive");
                    Inner.IsActive = value;
                    NotifyPropertyChanged("IsActive");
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
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as unchanged.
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
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Arrays compare by reference, so a new array holding the same bytes still counts
                // as a change and raises both events.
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
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                // Guid comparison is by value.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
                
        /// <summary>
        /// Not a DataMember, so data contract serialization leaves the related employee out while
        /// EmployeeID travels.
        /// </summary>
        [XmlIgnore]
        public virtual Employee Employee
        {
            get { return Inner.Employee; }
            set
            {
                if (Inner.Employee != value)
                {
                    NotifyPropertyChanging("Employee");
                    Inner.Employee = value;
                    // Keeps EmployeeID in step with the assigned employee, setting it to 0 when
                    // the employee is cleared. This write goes straight to Inner, so no EmployeeID
                    // events are raised.
                    Inner.EmployeeID = value == null ? 0 : value.EmployeeID;
                    NotifyPropertyChanged("Employee");
                }
            }
        }
                
    }
}
