/*
 * Wraps a ScheduledJob domain object so that binding or serialization code can work with it and
 * get change notifications. Every property reads straight through to the object held in Inner and
 * writes to it only when the new value differs from the current one. A write that changes a value
 * runs in a fixed order: NotifyPropertyChanging with the property name, then the assignment on
 * Inner, then NotifyPropertyChanged. Listeners therefore see the old value first and the new value
 * second. No field is declared here, so every value lives on the wrapped object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Each scalar property is a DataMember, so data-contract serialization carries it. XmlIgnore
	/// keeps all of them out of XmlSerializer output. The ACL navigation property has no
	/// DataMember, so it is left out of both.
	/// </summary>
	[DataContract]
	public class ScheduledJobDecorator : Decorator<LANBEREX.Infrastructure.Domain.ScheduledJob>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// The given job becomes the Inner object that every getter and setter below reads and
		/// writes.
		/// </summary>
		public ScheduledJobDecorator( LANBEREX.Infrastructure.Domain.ScheduledJob inner ) : base(inner)
		{
		}

		[XmlIgnore]
		[DataMember]
		virtual public Guid ScheduledJobID
		{
			get { return Inner.ScheduledJobID; }
			set
			{
					// The inequality test turns re-assigning the current value into a no-op. Inner
					// is untouched and no events fire, so setting the ID to the Guid it already
					// holds raises nothing.
					if (Inner.ScheduledJobID != value)
				{
					// Changing is raised before the write, so its handlers can still read the old
					// value through the getter. Changed comes after the write and sees the new
					// one.
					NotifyPropertyChanging("ScheduledJobID");
					Inner.ScheduledJobID = value;
					NotifyPropertyChanged("ScheduledJobID");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String JobName
		{
			get { return Inner.JobName; }
			set
			{
					// String != compares contents, so an equal but separate string instance counts
					// as unchanged. Going from null to an empty string does count as a change and
					// raises both events.
					if (Inner.JobName != value)
				{
					NotifyPropertyChanging("JobName");
					Inner.JobName = value;
					NotifyPropertyChanged("JobName");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Int16 JobCategory
		{
			get { return Inner.JobCategory; }
			set
			{
					if (Inner.JobCategory != value)
				{
					NotifyPropertyChanging("JobCategory");
					Inner.JobCategory = value;
					NotifyPropertyChanged("JobCategory");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String Description
		{
			get { return Inner.Description; }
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
		
		[XmlIgnore]
		[DataMember]
		virtual public String JobData
		{
			get { return Inner.JobData; }
			set
			{
					if (Inner.JobData != value)
				{
					NotifyPropertyChanging("JobData");
					Inner.JobData = value;
					NotifyPropertyChanged("JobData");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String TriggerData
		{
			get { return Inner.TriggerData; }
			set
			{
					if (Inner.TriggerData != value)
				{
					NotifyPropertyChanging("TriggerData");
					Inner.TriggerData = value;
					NotifyPropertyChanged("TriggerData");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String Title
		{
			get { return Inner.Title; }
			set
			{
					if (Inner.Title != value)
				{
					NotifyPropertyChanging("Title");
					Inner.Title = value;
					NotifyPropertyChanged("Title");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean IsDeleted
		{
			get { return Inner.IsDeleted; }
			set
			{
					if (Inner.IsDeleted != value)
				{
					NotifyPropertyChanging("IsDeleted");
					Inner.IsDeleted = value;
					NotifyPropertyChanged("IsDeleted");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
					// Byte[] is compared by reference here. A fresh array with identical bytes
					// still counts as a change and fires both events. Changing the bytes of the
					// existing array in place never reaches this setter.
					if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime CreatedOn
		{
			get { return Inner.CreatedOn; }
			set
			{
					// DateTime equality compares ticks only, ignoring Kind. A value with the same
					// ticks but a different Kind is treated as unchanged, so its Kind is not
					// stored.
					if (Inner.CreatedOn != value)
				{
					NotifyPropertyChanging("CreatedOn");
					Inner.CreatedOn = value;
					NotifyPropertyChanged("CreatedOn");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String CreatedBy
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
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime LastUpdatedOn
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
		
		[XmlIgnore]
		[DataMember]
		virtual public String LastUpdatedBy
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
		
		[XmlIgnore]
		[DataMember]
		virtual public Guid? ACLGuid
		{
			get { return Inner.ACLGuid; }
			set
			{
					// With Guid? comparison, null equals null, so clearing an ACLGuid that is
					// already null does nothing, while null against any Guid counts as different.
					// Writing ACLGuid here does not touch the ACL object.
					if (Inner.ACLGuid != value)
				{
					NotifyPropertyChanging("ACLGuid");
					Inner.ACLGuid = value;
					NotifyPropertyChanged("ACLGuid");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Int64 RunAsUserID
		{
			get { return Inner.RunAsUserID; }
			set
			{
					if (Inner.RunAsUserID != value)
				{
					NotifyPropertyChanging("RunAsUserID");
					Inner.RunAsUserID = value;
					NotifyPropertyChanged("RunAsUserID");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Guid? NotifySID
		{
			get { return Inner.NotifySID; }
			set
			{
					if (Inner.NotifySID != value)
				{
					NotifyPropertyChanging("NotifySID");
					Inner.NotifySID = value;
					NotifyPropertyChanged("NotifySID");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime? LastRunOn
		{
			get { return Inner.LastRunOn; }
			set
			{
					if (Inner.LastRunOn != value)
				{
					NotifyPropertyChanging("LastRunOn");
					Inner.LastRunOn = value;
					NotifyPropertyChanged("LastRunOn");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean Succeeded
		{
			get { return Inner.Succeeded; }
			set
			{
					if (Inner.Succeeded != value)
				{
					NotifyPropertyChanging("Succeeded");
					Inner.Succeeded = value;
					NotifyPropertyChanged("Succeeded");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String ResultMessage
		{
			get { return Inner.ResultMessage; }
			set
			{
					if (Inner.ResultMessage != value)
				{
					NotifyPropertyChanging("ResultMessage");
					Inner.ResultMessage = value;
					NotifyPropertyChanged("ResultMessage");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime? LastCompletedOn
		{
			get { return Inner.LastCompletedOn; }
			set
			{
					if (Inner.LastCompletedOn != value)
				{
					NotifyPropertyChanging("LastCompletedOn");
					Inner.LastCompletedOn = value;
					NotifyPropertyChanged("LastCompletedOn");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime? NextRunTime
		{
			get { return Inner.NextRunTime; }
			set
			{
					if (Inner.NextRunTime != value)
				{
					NotifyPropertyChanging("NextRunTime");
					Inner.NextRunTime = value;
					NotifyPropertyChanged("NextRunTime");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime? StartAt
		{
			get { return Inner.StartAt; }
			set
			{
					if (Inner.StartAt != value)
				{
					NotifyPropertyChanging("StartAt");
					Inner.StartAt = value;
					NotifyPropertyChanged("StartAt");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime? EndAt
		{
			get { return Inner.EndAt; }
			set
			{
					if (Inner.EndAt != value)
				{
					NotifyPropertyChanging("EndAt");
					Inner.EndAt = value;
					NotifyPropertyChanged("EndAt");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Int32? RepeatCount
		{
			get { return Inner.RepeatCount; }
			set
			{
					// With nullable comparison, null and 0 differ, so moving RepeatCount from null
					// to 0 raises both events.
					if (Inner.RepeatCount != value)
				{
					NotifyPropertyChanging("RepeatCount");
					Inner.RepeatCount = value;
					NotifyPropertyChanged("RepeatCount");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean ExecutesOnUI
		{
			get { return Inner.ExecutesOnUI; }
			set
			{
					if (Inner.ExecutesOnUI != value)
				{
					NotifyPropertyChanging("ExecutesOnUI");
					Inner.ExecutesOnUI = value;
					NotifyPropertyChanged("ExecutesOnUI");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean Suspended
		{
			get { return Inner.Suspended; }
			set
			{
					if (Inner.Suspended != value)
				{
					NotifyPropertyChanging("Suspended");
					Inner.Suspended = value;
					NotifyPropertyChanged("Suspended");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean NonInteractive
		{
			get { return Inner.NonInteractive; }
			set
			{
					if (Inner.NonInteractive != value)
				{
					NotifyPropertyChanging("NonInteractive");
					Inner.NonInteractive = value;
					NotifyPropertyChanged("NonInteractive");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Guid UniqueID
		{
			get { return Inner.UniqueID; }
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
		
		/// <summary>
		/// ACL has no DataMember, so the related ACL object is not part of the data contract; only
		/// ACLGuid travels with it.
		/// </summary>
		[XmlIgnore]
		virtual public LANBEREX.Infrastructure.Domain.ResourceACL ACL
		{
			get { return Inner.ACL; }
			set
			{
					if (Inner.ACL != value)
				{
					NotifyPropertyChanging("ACL");
					Inner.ACL = value;
					// This keeps the key in step with the navigation object: assigning an ACL
					// copies its ACLGuid, and assigning null sets ACLGuid to null. The write goes
					// straight to Inner, so only the ACL events fire and no ACLGuid notification
					// is raised.
					Inner.ACLGuid = value != null ? value.ACLGuid : null;
					NotifyPropertyChanged("ACL");
				}
			}
		}
	}
}
