/*
 * Wraps an ApprovalJob for data binding. Scalar properties pass straight through to the wrapped
 * job in Inner and raise changing and changed notifications around each real change. The scalar
 * fields are serialized as data members. The ApprovalStream, Requester and Tasks navigation
 * properties carry no [DataMember], so they are left out of data contract output. Setting
 * ApprovalStream or Requester also copies that object's key into the matching ID field, keeping
 * the ID and the reference in step.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using LANBEREX.Infrastructure.Domain;

    using System.Runtime.Serialization;
	using System.Xml.Serialization;

    [DataContract]
    public class ApprovalJobDecorator : Decorator<ApprovalJob>, INotifyPropertyChanging, INotifyPropertyChanged, System.ComponentModel.IEditableObject

    {
        /// <summary>
        /// All properties act on the job passed here through Inner; the decorator keeps no separate
        /// state.
        /// </summary>
        public ApprovalJobDecorator(ApprovalJob inner)
            : base(inner)
        {
        }

		[DataMember]
		[XmlIgnore]
		public virtual long ApprovalJobID
		{
			get
			{
				return Inner.ApprovalJobID;
			}
			set
			{
				if ( Inner.ApprovalJobID != value )
				{
					NotifyPropertyChanging("ApprovalJobID");
					Inner.ApprovalJobID = value;
					NotifyPropertyChanged("ApprovalJobID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long ApprovalStreamID
		{
			get
			{
				return Inner.ApprovalStreamID;
			}
			set
			{
				if ( Inner.ApprovalStreamID != value )
				{
					NotifyPropertyChanging("ApprovalStreamID");
					Inner.ApprovalStreamID = value;
					NotifyPropertyChanged("ApprovalStreamID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long RequesterID
		{
			get
			{
				return Inner.RequesterID;
			}
			set
			{
				if ( Inner.RequesterID != value )
				{
					NotifyPropertyChanging("RequesterID");
					Inner.RequesterID = value;
					NotifyPropertyChanged("RequesterID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual DateTime RequestedOn
		{
			get
			{
				return Inner.RequestedOn;
			}
			set
			{
				// RequestedOn is compared by ticks, so a change only in DateTime Kind is ignored.
				if ( Inner.RequestedOn != value )
				{
					NotifyPropertyChanging("RequestedOn");
					Inner.RequestedOn = value;
					NotifyPropertyChanged("RequestedOn");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string SubjectType
		{
			get
			{
				return Inner.SubjectType;
			}
			set
			{
				if ( Inner.SubjectType != value )
				{
					NotifyPropertyChanging("SubjectType");
					Inner.SubjectType = value;
					NotifyPropertyChanged("SubjectType");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long SubjectID
		{
			get
			{
				return Inner.SubjectID;
			}
			set
			{
				if ( Inner.SubjectID != value )
				{
					NotifyPropertyChanging("SubjectID");
					Inner.SubjectID = value;
					NotifyPropertyChanged("SubjectID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string SubjectName
		{
			get
			{
				return Inner.SubjectName;
			}
			set
			{
				if ( Inner.SubjectName != value )
				{
					NotifyPropertyChanging("SubjectName");
					Inner.SubjectName = value;
					NotifyPropertyChanged("SubjectName");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string SubjectDescription
		{
			get
			{
				return Inner.SubjectDescription;
			}
			set
			{
				if ( Inner.SubjectDescription != value )
				{
					NotifyPropertyChanging("SubjectDescription");
					Inner.SubjectDescription = value;
					NotifyPropertyChanged("SubjectDescription");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool IsCompleted
		{
			get
			{
				return Inner.IsCompleted;
			}
			set
			{
				// For a bool, a repeated assignment such as true over true does nothing; only a
				// flip notifies.
				if ( Inner.IsCompleted != value )
				{
					NotifyPropertyChanging("IsCompleted");
					Inner.IsCompleted = value;
					NotifyPropertyChanged("IsCompleted");
				}
			}
		}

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
				// The array references are compared, so only a different array instance notifies,
				// whatever its bytes.
				if ( Inner.Timestamp != value )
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
			get
			{
				return Inner.CreatedOn;
			}
			set
			{
				if ( Inner.CreatedOn != value )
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
			get
			{
				return Inner.CreatedBy;
			}
			set
			{
				if ( Inner.CreatedBy != value )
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
			get
			{
				return Inner.LastUpdatedOn;
			}
			set
			{
				if ( Inner.LastUpdatedOn != value )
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
			get
			{
				return Inner.LastUpdatedBy;
			}
			set
			{
				if ( Inner.LastUpdatedBy != value )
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
			get
			{
				return Inner.UniqueID;
			}
			set
			{
				// Guid is a value type, so equal GUIDs held in different variables compare as
				// equal and do not notify.
				if ( Inner.UniqueID != value )
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}


		/// <summary>
		/// Without [DataMember], this reference is not part of the data contract; only
		/// ApprovalStreamID is serialized.
		/// </summary>
		[XmlIgnore]
		public virtual	ApprovalStream ApprovalStream
		{
			get
			{
				return Inner.ApprovalStream;
			}
			set
			{
				if ( Inner.ApprovalStream != value )
				{
					NotifyPropertyChanging("ApprovalStream");
					Inner.ApprovalStream = value;
					// The ID is written directly on the inner job, not through the
					// ApprovalStreamID setter, so no ApprovalStreamID notification is raised.
					// Assigning null sets the ID to 0, and a stream whose ID is 7 sets it to 7.
					Inner.ApprovalStreamID = value == null ? 0 : value.ApprovalStreamID;
					NotifyPropertyChanged("ApprovalStream");
				}
			}
		}
		[XmlIgnore]
		public virtual	Employee Requester
		{
			get
			{
				return Inner.Requester;
			}
			set
			{
				if ( Inner.Requester != value )
				{
					NotifyPropertyChanging("Requester");
					Inner.Requester = value;
					// This pairs the reference and ID the same way as the stream: Requester's
					// EmployeeID goes into RequesterID, or 0 when cleared, and only the Requester
					// notification is raised.
					Inner.RequesterID = value == null ? 0 : value.EmployeeID;
					NotifyPropertyChanged("Requester");
				}
			}
		}
		[XmlIgnore]
		public virtual	ObservableSet<ApprovalTask> Tasks
		{
			get
			{
				return Inner.Tasks;
			}
			set
			{
				// Tasks is not serialized either. Replacing the whole set notifies, but adding or
				// removing tasks inside the existing set does not pass through this setter.
				if ( Inner.Tasks != value )
				{
					NotifyPropertyChanging("Tasks");
					Inner.Tasks = value;
					NotifyPropertyChanged("Tasks");
				}
			}
		}
    }
}
