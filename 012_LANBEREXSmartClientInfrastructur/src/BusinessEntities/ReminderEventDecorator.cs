using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A type that projects a ReminderEvent entity to/from various service layer operations.
    /// </summary>
    [DataContract]
    public class ReminderEventDecorator : Decorator<ReminderEvent>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>Initializes a new projection object instance.</summary>
        /// <param name="inner">The ReminderEvent entity instance.</param>
        public ReminderEventDecorator( ReminderEvent inner )
            : base( inner )
        {
        }

        #region Projection properties
        /// <summary>Projects the value of <see cref="ReminderEvent.EventID"/>.
        /// See <see cref="ReminderEvent.EventID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual long EventID { get { return Inner.EventID; } set { if ( Inner.EventID != value ) { NotifyPropertyChanging( "EventID" ); Inner.EventID = value; NotifyPropertyChanged( "EventID" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.EventGUID"/>.
        /// See <see cref="ReminderEvent.EventGUID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid EventGUID { get { return Inner.EventGUID; } set { if ( Inner.EventGUID != value ) { NotifyPropertyChanging( "EventGUID" ); Inner.EventGUID = value; NotifyPropertyChanged( "EventGUID" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.EventTime"/>.
        /// See <see cref="ReminderEvent.EventTime"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime EventTime { get { return Inner.EventTime; } set { if ( Inner.EventTime != value ) { NotifyPropertyChanging( "EventTime" ); Inner.EventTime = value; NotifyPropertyChanged( "EventTime" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.ExpiryTime"/>.
        /// See <see cref="ReminderEvent.ExpiryTime"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<System.DateTime> ExpiryTime { get { return Inner.ExpiryTime; } set { if ( Inner.ExpiryTime != value ) { NotifyPropertyChanging( "ExpiryTime" ); Inner.ExpiryTime = value; NotifyPropertyChanged( "ExpiryTime" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.UserID"/>.
        /// See <see cref="ReminderEvent.UserID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual long UserID { get { return Inner.UserID; } set { if ( Inner.UserID != value ) { NotifyPropertyChanging( "UserID" ); Inner.UserID = value; NotifyPropertyChanged( "UserID" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.EventTopicName"/>.
        /// See <see cref="ReminderEvent.EventTopicName"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string EventTopicName { get { return Inner.EventTopicName; } set { if ( Inner.EventTopicName != value ) { NotifyPropertyChanging( "EventTopicName" ); Inner.EventTopicName = value; NotifyPropertyChanged( "EventTopicName" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.EventData"/>.
        /// See <see cref="ReminderEvent.EventData"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string EventData { get { return Inner.EventData; } set { if ( Inner.EventData != value ) { NotifyPropertyChanging( "EventData" ); Inner.EventData = value; NotifyPropertyChanged( "EventData" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.CreatedOn"/>.
        /// See <see cref="ReminderEvent.CreatedOn"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn { get { return Inner.CreatedOn; } set { if ( Inner.CreatedOn != value ) { NotifyPropertyChanging( "CreatedOn" ); Inner.CreatedOn = value; NotifyPropertyChanged( "CreatedOn" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.CreatedBy"/>.
        /// See <see cref="ReminderEvent.CreatedBy"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy { get { return Inner.CreatedBy; } set { if ( Inner.CreatedBy != value ) { NotifyPropertyChanging( "CreatedBy" ); Inner.CreatedBy = value; NotifyPropertyChanged( "CreatedBy" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.LastUpdatedOn"/>.
        /// See <see cref="ReminderEvent.LastUpdatedOn"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn { get { return Inner.LastUpdatedOn; } set { if ( Inner.LastUpdatedOn != value ) { NotifyPropertyChanging( "LastUpdatedOn" ); Inner.LastUpdatedOn = value; NotifyPropertyChanged( "LastUpdatedOn" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.LastUpdatedBy"/>.
        /// See <see cref="ReminderEvent.LastUpdatedBy"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy { get { return Inner.LastUpdatedBy; } set { if ( Inner.LastUpdatedBy != value ) { NotifyPropertyChanging( "LastUpdatedBy" ); Inner.LastUpdatedBy = value; NotifyPropertyChanged( "LastUpdatedBy" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.Timestamp"/>.
        /// See <see cref="ReminderEvent.Timestamp"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp { get { return Inner.Timestamp; } set { if ( Inner.Timestamp != value ) { NotifyPropertyChanging( "Timestamp" ); Inner.Timestamp = value; NotifyPropertyChanged( "Timestamp" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.UniqueID"/>.
        /// See <see cref="ReminderEvent.UniqueID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID { get { return Inner.UniqueID; } set { if ( Inner.UniqueID != value ) { NotifyPropertyChanging( "UniqueID" ); Inner.UniqueID = value; NotifyPropertyChanged( "UniqueID" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.EmployeeID"/>.
        /// See <see cref="ReminderEvent.EmployeeID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<long> EmployeeID { get { return Inner.EmployeeID; } set { if ( Inner.EmployeeID != value ) { NotifyPropertyChanging( "EmployeeID" ); Inner.EmployeeID = value; NotifyPropertyChanged( "EmployeeID" ); } } }

        /// <summary>Projects the value of <see cref="ReminderEvent.TaskID"/>.
        /// See <see cref="ReminderEvent.TaskID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<long> TaskID { get { return Inner.TaskID; } set { if ( Inner.TaskID != value ) { NotifyPropertyChanging( "TaskID" ); Inner.TaskID = value; NotifyPropertyChanged( "TaskID" ); } } }
        #endregion

        #region Navigation property projections
        /// <summary>Projects the value of <see cref="ReminderEvent.Employee"/></summary>
        /// <see cref="ReminderEvent.Employee"/> for a description of this member.
        [XmlIgnore]
        public virtual Employee Employee
        {
            // Reads straight through to the wrapped entity, with no cached copy kept here.
            get { return Inner.Employee; }
            // Keeps Employee and EmployeeID in step, so assigning the navigation property also
            // sets the key.
            set
            {
                // Reference comparison. Assigning the same Employee again raises no events and
                // leaves EmployeeID unchanged.
                if ( Inner.Employee != value )
                {
                    // Raised before the change, so listeners still see the old Employee and
                    // EmployeeID.
                    NotifyPropertyChanging( "Employee" );
                    Inner.Employee = value;
                    // Unlike the reconciliation keys, this key is nullable. Clearing Employee sets
                    // EmployeeID to null, not to 0, so "no employee" stays different from ID 0.
                    Inner.EmployeeID = value == null ? default( long? ) : value.EmployeeID;
                    // Only "Employee" is announced. Nothing here raises an event for EmployeeID
                    // even though its value changed.
                    NotifyPropertyChanged( "Employee" );
                }
            }
        }

        /// <summary>Projects the value of <see cref="ReminderEvent.Task"/></summary>
        /// <see cref="ReminderEvent.Task"/> for a description of this member.
        [XmlIgnore]
        public virtual Task Task
        {
            // Reads straight through to the wrapped entity, with no cached copy kept here.
            get { return Inner.Task; }
            set
            {
                // Reference comparison. Setting the same Task instance again is a no-op.
                if ( Inner.Task != value )
                {
                    NotifyPropertyChanging( "Task" );
                    // The entity is stored first and the key is then copied from it, so Task and
                    // TaskID agree after every real change.
                    Inner.Task = value;
                    // Null gives TaskID null rather than 0, because the key is long?.
                    Inner.TaskID = value == null ? default( long? ) : value.TaskID;
                    // Only "Task" is announced, not "TaskID".
                    NotifyPropertyChanged( "Task" );
                }
            }
        }
        #endregion
    }
}
