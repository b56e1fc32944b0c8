/*
 * Wraps a domain Event so a client can edit it while listeners watch each change. Every property
 * reads straight from the wrapped Event, reached as Inner. Each setter first compares the new
 * value with the current one. Only when they differ does it raise a changing notification, write
 * through to Inner, then raise a changed notification, so assigning an equal value does nothing.
 * The Employee setter also keeps the EmployeeID key in step with the Employee object it stores.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.Xml.Serialization;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Because the class is a data contract, only members marked DataMember go through the data
    /// contract serializer. XmlIgnore keeps those same members out of XmlSerializer output.
    /// Employee has XmlIgnore but no DataMember, so neither serializer includes it.
    /// </summary>
    [DataContract]
    public class EventDecorator
       : Decorator<LANBEREX.Infrastructure.Domain.Event>

    {
        /// <summary>
        /// The decorator keeps no copy of the fields. The Event handed to the base is reached as
        /// Inner, and every getter and setter below reads and writes that object directly.
        /// </summary>
        public EventDecorator(LANBEREX.Infrastructure.Domain.Event inner)
            : base(inner){}

       
        
        [DataMember]
		[XmlIgnore]
		public virtual long EventID
        {
            get { return this.Inner.EventID; }
            set
            {
                // The equality check skips a write that changes nothing. For example, setting
                // EventID to 7 when it is already 7 raises no notification and leaves Inner
                // untouched.
                if (this.Inner.EventID != value)
                {
                    // Changing is raised before the write, so its handlers still see the old value
                    // through the getter. Changed is raised after the write, so its handlers see
                    // the new one.
                    this.NotifyPropertyChanging("EventID");
                    this.Inner.EventID = value;
                    this.NotifyPropertyChanged("EventID");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual Guid EventGUID
        {
            get { return this.Inner.EventGUID; }
            set
            {
                if (this.Inner.EventGUID != value)
                {
                    this.NotifyPropertyChanging("EventGUID");
                    this.Inner.EventGUID = value;
                    this.NotifyPropertyChanged("EventGUID");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual DateTime EventTime
        {
            get { return this.Inner.EventTime; }
            set
            {
                // DateTime equality compares ticks only. A value that differs from the stored one
                // just in Kind counts as equal and is neither written nor notified.
                if (this.Inner.EventTime != value)
                {
                    this.NotifyPropertyChanging("EventTime");
                    this.Inner.EventTime = value;
                    this.NotifyPropertyChanged("EventTime");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual Nullable<DateTime> ExpiryTime
        {
            get { return this.Inner.ExpiryTime; }
            set
            {
                // This is a lifted comparison on the nullable. Null over null counts as equal and
                // stays silent, while null over a time, or a time over null, counts as a change.
                if (this.Inner.ExpiryTime != value)
                {
                    this.NotifyPropertyChanging("ExpiryTime");
                    this.Inner.ExpiryTime = value;
                    this.NotifyPropertyChanged("ExpiryTime");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual long UserID
        {
            get { return this.Inner.UserID; }
            set
            {
                if (this.Inner.UserID != value)
                {
                    this.NotifyPropertyChanging("UserID");
                    this.Inner.UserID = value;
                    this.NotifyPropertyChanged("UserID");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String EventTopicName
        {
            get { return this.Inner.EventTopicName; }
            set
            {
                // String != compares content, so assigning an equal but separate string instance
                // is silent. Null and an empty string count as different values.
                if (this.Inner.EventTopicName != value)
                {
                    this.NotifyPropertyChanging("EventTopicName");
                    this.Inner.EventTopicName = value;
                    this.NotifyPropertyChanged("EventTopicName");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String EventData
        {
            get { return this.Inner.EventData; }
            set
            {
                if (this.Inner.EventData != value)
                {
                    this.NotifyPropertyChanging("EventData");
                    this.Inner.EventData = value;
                    this.NotifyPropertyChanged("EventData");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual DateTime CreatedOn
        {
            get { return this.Inner.CreatedOn; }
            set
            {
                if (this.Inner.CreatedOn != value)
                {
                    this.NotifyPropertyChanging("CreatedOn");
                    this.Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String CreatedBy
        {
            get { return this.Inner.CreatedBy; }
            set
            {
                if (this.Inner.CreatedBy != value)
                {
                    this.NotifyPropertyChanging("CreatedBy");
                    this.Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual DateTime LastUpdatedOn
        {
            get { return this.Inner.LastUpdatedOn; }
            set
            {
                if (this.Inner.LastUpdatedOn != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    this.Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual String LastUpdatedBy
        {
            get { return this.Inner.LastUpdatedBy; }
            set
            {
                if (this.Inner.LastUpdatedBy != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    this.Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual byte[] Timestamp
        {
            get { return this.Inner.Timestamp; }
            set
            {
                // Arrays are compared by reference, not by content. Assigning a new array with the
                // same bytes still writes and notifies, while editing bytes inside the current
                // array raises nothing here.
                if (this.Inner.Timestamp != value)
                {
                    this.NotifyPropertyChanging("Timestamp");
                    this.Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual Guid UniqueID
        {
            get { return this.Inner.UniqueID; }
            set
            {
                if (this.Inner.UniqueID != value)
                {
                    this.NotifyPropertyChanging("UniqueID");
                    this.Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID");
                }
            }
        }

       
        
        [DataMember]
		[XmlIgnore]
		public virtual Nullable<long> EmployeeID
        {
            get { return this.Inner.EmployeeID; }
            set
            {
                // Writing EmployeeID directly leaves Inner.Employee as it is. Only the Employee
                // setter below changes both the object and the key together.
                if (this.Inner.EmployeeID != value)
                {
                    this.NotifyPropertyChanging("EmployeeID");
                    this.Inner.EmployeeID = value;
                    this.NotifyPropertyChanged("EmployeeID");
                }
            }
        }

       
        
        [XmlIgnore]
		public virtual Employee Employee
        {
            get { return this.Inner.Employee; }
            set
            {
                if (this.Inner.Employee != value)
                {
                    this.NotifyPropertyChanging("Employee");
                    this.Inner.Employee = value;
                    // The key follows the object: assigning an Employee whose EmployeeID is 12
                    // stores 12, and assigning null stores null. This write goes straight to
                    // Inner, so listeners get notifications for Employee only, none for
                    // EmployeeID.
                    this.Inner.EmployeeID = (value != null) ? 
                        new Nullable<long>(value.EmployeeID) 
                        : default(Nullable<long>);
                    
                    this.NotifyPropertyChanged("Employee");
                }
            }
        }

       
    }
}
