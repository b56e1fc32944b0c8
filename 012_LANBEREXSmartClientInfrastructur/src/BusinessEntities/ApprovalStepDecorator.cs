/*
 * Wraps an ApprovalStep so that bound editors are notified of edits. Each property reads from and
 * writes to the wrapped step in Inner. Its setter raises changing, writes, then raises changed,
 * and does so only when the value actually differs. Scalar fields are data contract members but
 * hidden from XmlSerializer, while the ApprovalStream and Tasks navigation properties are not data
 * members. Assigning ApprovalStream also sets ApprovalStreamID from it, so the two stay consistent
 * when edited through the reference.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using LANBEREX.Infrastructure.Domain;

    using System.Runtime.Serialization;
	using System.Xml.Serialization;

    [DataContract]
    public class ApprovalStepDecorator : Decorator<ApprovalStep>, INotifyPropertyChanging, INotifyPropertyChanged, System.ComponentModel.IEditableObject

    {
        /// <summary>
        /// The step given here is the only store; nothing is copied into the decorator.
        /// </summary>
        public ApprovalStepDecorator(ApprovalStep inner)
            : base(inner)
        {
        }

		[DataMember]
		[XmlIgnore]
		public virtual long ApprovalStepID
		{
			get
			{
				return Inner.ApprovalStepID;
			}
			set
			{
				// Equal IDs skip the write and both notifications, so a repeated assignment leaves
				// listeners undisturbed.
				if ( Inner.ApprovalStepID != value )
				{
					NotifyPropertyChanging("ApprovalStepID");
					Inner.ApprovalStepID = value;
					NotifyPropertyChanged("ApprovalStepID");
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
		public virtual string Name
		{
			get
			{
				return Inner.Name;
			}
			set
			{
				if ( Inner.Name != value )
				{
					NotifyPropertyChanging("Name");
					Inner.Name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string Description
		{
			get
			{
				return Inner.Description;
			}
			set
			{
				if ( Inner.Description != value )
				{
					NotifyPropertyChanging("Description");
					Inner.Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long OrderIndex
		{
			get
			{
				return Inner.OrderIndex;
			}
			set
			{
				// OrderIndex is stored as given, with no check against other steps, so duplicate
				// or negative indexes pass straight through.
				if ( Inner.OrderIndex != value )
				{
					NotifyPropertyChanging("OrderIndex");
					Inner.OrderIndex = value;
					NotifyPropertyChanged("OrderIndex");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual short AssigneeType
		{
			get
			{
				return Inner.AssigneeType;
			}
			set
			{
				// AssigneeType is a short stored as given, with no range check here.
				if ( Inner.AssigneeType != value )
				{
					NotifyPropertyChanging("AssigneeType");
					Inner.AssigneeType = value;
					NotifyPropertyChanged("AssigneeType");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Guid? AssigneeSID
		{
			get
			{
				return Inner.AssigneeSID;
			}
			set
			{
				// The nullable Guid comparison treats null over null as no change and null to any
				// GUID as a change, so clearing the assignee notifies.
				if ( Inner.AssigneeSID != value )
				{
					NotifyPropertyChanging("AssigneeSID");
					Inner.AssigneeSID = value;
					NotifyPropertyChanged("AssigneeSID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string Condition
		{
			get
			{
				return Inner.Condition;
			}
			set
			{
				// Each setter writes only its own field, so setting Condition leaves RawCondition
				// as it was, and the reverse.
				if ( Inner.Condition != value )
				{
					NotifyPropertyChanging("Condition");
					Inner.Condition = value;
					NotifyPropertyChanged("Condition");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string RawCondition
		{
			get
			{
				return Inner.RawCondition;
			}
			set
			{
				if ( Inner.RawCondition != value )
				{
					NotifyPropertyChanging("RawCondition");
					Inner.RawCondition = value;
					NotifyPropertyChanged("RawCondition");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool? AppliesToMatterRelated
		{
			get
			{
				return Inner.AppliesToMatterRelated;
			}
			set
			{
				// A bool? has three states, and moving between any two of null, false and true
				// counts as a change and notifies.
				if ( Inner.AppliesToMatterRelated != value )
				{
					NotifyPropertyChanging("AppliesToMatterRelated");
					Inner.AppliesToMatterRelated = value;
					NotifyPropertyChanged("AppliesToMatterRelated");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool AssigneeInDepartment
		{
			get
			{
				return Inner.AssigneeInDepartment;
			}
			set
			{
				if ( Inner.AssigneeInDepartment != value )
				{
					NotifyPropertyChanging("AssigneeInDepartment");
					Inner.AssigneeInDepartment = value;
					NotifyPropertyChanged("AssigneeInDepartment");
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
		public virtual byte[] Timestamp
		{
			get
			{
				return Inner.Timestamp;
			}
			set
			{
				// The comparison is by array reference, so a new array with identical bytes still
				// notifies.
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
		public virtual Guid UniqueID
		{
			get
			{
				return Inner.UniqueID;
			}
			set
			{
				if ( Inner.UniqueID != value )
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool IsDeleted
		{
			get
			{
				return Inner.IsDeleted;
			}
			set
			{
				// IsDeleted is only a flag on the step; setting it here removes nothing from
				// ApprovalStream or Tasks.
				if ( Inner.IsDeleted != value )
				{
					NotifyPropertyChanging("IsDeleted");
					Inner.IsDeleted = value;
					NotifyPropertyChanged("IsDeleted");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool CanReassign
		{
			get
			{
				return Inner.CanReassign;
			}
			set
			{
				// CanReassign, like the other bool flags, notifies only when flipped.
				if ( Inner.CanReassign != value )
				{
					NotifyPropertyChanging("CanReassign");
					Inner.CanReassign = value;
					NotifyPropertyChanged("CanReassign");
				}
			}
		}


		/// <summary>
		/// Without [DataMember], the stream object is not serialized; ApprovalStreamID carries the
		/// link instead.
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
					// The ID is written straight on the inner step, so only the ApprovalStream
					// notification is raised, not one for ApprovalStreamID. A null stream gives ID
					// 0, and a stream with ID 3 gives 3.
					Inner.ApprovalStreamID = value == null ? 0 : value.ApprovalStreamID;
					NotifyPropertyChanged("ApprovalStream");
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
				// Only swapping the set instance notifies here; changes to membership within the
				// set bypass this setter.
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
