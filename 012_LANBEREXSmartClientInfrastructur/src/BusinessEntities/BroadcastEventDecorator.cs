/*
 * Wraps a BroadcastEvent and passes each of its values through to the wrapped object, with no copy
 * kept here. Each setter does nothing when the new value equals the inner one. Otherwise it calls
 * NotifyPropertyChanging, writes the inner object, and then calls NotifyPropertyChanged with the
 * property name. The Employee setter also writes EmployeeID on the inner object so the reference
 * and the id stay paired. That extra write raises notifications only under the name Employee.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	using System; 
	using System.Xml.Serialization; 
	using System.Runtime.Serialization;

	using LANBEREX.Infrastructure.Domain;
	
    /// <summary>
    /// Every property but Employee has DataMember, so a data contract copy carries EmployeeID and
    /// not the Employee object; all properties are hidden from XmlSerializer.
    /// </summary>
    [DataContractAttribute()]
    public class BroadcastEventDecorator:Decorator<BroadcastEvent>
    {
        /// <summary>
        ///  Constructor for the class.
        /// </summary>
        /// <param name="inner">The inner BroadcastEvent</param>
        public  BroadcastEventDecorator(BroadcastEvent inner):base(inner){}
		
		/// <summary>
        ///  Holds a value for EventID.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Int64 EventID
        {
            // Reads straight through to the inner object, so direct changes to it show up here at
            // once.
            get{ return Inner.EventID ;}
            set
            {
                // Assigning the value already held raises nothing and does not write the inner
                // object.
                if (Inner.EventID != value)
                {
                    // Changing before the write and Changed after it let handlers read the old
                    // value and then the new one through the getter.
                    this.NotifyPropertyChanging("EventID");
                    Inner.EventID = value;
                    this.NotifyPropertyChanged("EventID"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for EventGUID.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Guid EventGUID
        {
            get{ return Inner.EventGUID ;}
            set
            {
                if (Inner.EventGUID != value)
                {
                    this.NotifyPropertyChanging("EventGUID");
                    Inner.EventGUID = value;
                    this.NotifyPropertyChanged("EventGUID"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for EventTime.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.DateTime EventTime
        {
            get{ return Inner.EventTime ;}
            set
            {
                // DateTime equality compares ticks only, so the same instant with a different Kind
                // counts as no change and the inner object keeps its old Kind.
                if (Inner.EventTime != value)
                {
                    this.NotifyPropertyChanging("EventTime");
                    Inner.EventTime = value;
                    this.NotifyPropertyChanged("EventTime"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for ExpiryTime.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual Nullable<System.DateTime> ExpiryTime
        {
            get{ return Inner.ExpiryTime ;}
            set
            {
                // Lifted comparison: null to a date fires both notifications, null to null fires
                // nothing, and two dates compare by ticks as above.
                if (Inner.ExpiryTime != value)
                {
                    this.NotifyPropertyChanging("ExpiryTime");
                    Inner.ExpiryTime = value;
                    this.NotifyPropertyChanged("ExpiryTime"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for UserID.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Int64 UserID
        {
            get{ return Inner.UserID ;}
            set
            {
                if (Inner.UserID != value)
                {
                    this.NotifyPropertyChanging("UserID");
                    Inner.UserID = value;
                    this.NotifyPropertyChanged("UserID"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for EventTopicName.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.String EventTopicName
        {
            get{ return Inner.EventTopicName ;}
            set
            {
                // String inequality compares text, so an equal string in a different instance is
                // no change, while null and an empty string differ.
                if (Inner.EventTopicName != value)
                {
                    this.NotifyPropertyChanging("EventTopicName");
                    Inner.EventTopicName = value;
                    this.NotifyPropertyChanged("EventTopicName"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for EventData.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.String EventData
        {
            get{ return Inner.EventData ;}
            set
            {
                if (Inner.EventData != value)
                {
                    this.NotifyPropertyChanging("EventData");
                    Inner.EventData = value;
                    this.NotifyPropertyChanged("EventData"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for CreatedOn.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.DateTime CreatedOn
        {
            get{ return Inner.CreatedOn ;}
            set
            {
                if (Inner.CreatedOn != value)
                {
                    this.NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for CreatedBy.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.String CreatedBy
        {
            get{ return Inner.CreatedBy ;}
            set
            {
                if (Inner.CreatedBy != value)
                {
                    this.NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for LastUpdatedOn.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.DateTime LastUpdatedOn
        {
            get{ return Inner.LastUpdatedOn ;}
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for LastUpdatedBy.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.String LastUpdatedBy
        {
            get{ return Inner.LastUpdatedBy ;}
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for Timestamp.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Byte[] Timestamp
        {
            get{ return Inner.Timestamp ;}
            set
            {
                // Arrays are compared by reference: a new array holding the same bytes still
                // counts as a change, while bytes changed inside the array already held are not
                // seen.
                if (Inner.Timestamp != value)
                {
                    this.NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for UniqueID.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Guid UniqueID
        {
            get{ return Inner.UniqueID ;}
            set
            {
                if (Inner.UniqueID != value)
                {
                    this.NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for EmployeeID.
        /// </summary>        
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Nullable<System.Int64> EmployeeID
        {
            get{ return Inner.EmployeeID ;}
            set
            {
                // Setting the id alone leaves the inner Employee reference as it was, so the two
                // can then point at different employees.
                if (Inner.EmployeeID != value)
                {
                    this.NotifyPropertyChanging("EmployeeID");
                    Inner.EmployeeID = value;
                    this.NotifyPropertyChanged("EmployeeID"); 
                }
            }
        }
		
		/// <summary>
        ///  Holds a value for Employee.
        /// </summary>        
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Employee Employee
        {
            // Employee lacks DataMember, so only EmployeeID survives a data contract round trip
            // and this reference comes back as whatever the inner object holds after
            // deserialization.
            get{ return Inner.Employee ;}
            set
            {
                // The comparison is on the Employee objects themselves, not on their ids, so
                // assigning a different instance with the same id still counts as a change.
                if (Inner.Employee != value)
                {
                    this.NotifyPropertyChanging("Employee");
                    Inner.Employee = value;
                    // Keeps the id paired with the reference: assigning an employee whose
                    // EmployeeID is 7 sets the inner EmployeeID to 7, and assigning null clears it
                    // to null. No EmployeeID notification is raised for this write, so listeners
                    // of EmployeeID must also watch Employee.
                    Inner.EmployeeID = value==null?null:value.EmployeeID;
                    // Raised after both the reference and the id are written, so a handler sees
                    // them already in step.
                    this.NotifyPropertyChanged("Employee"); 
                }
            }
        }
    }
}
