/*
 * Wraps an AuditEntry and exposes each of its fields as a virtual property that reads from Inner
 * and writes back to it. A setter does nothing when the new value equals the stored one. Otherwise
 * it calls NotifyPropertyChanging, writes the field, then calls NotifyPropertyChanged, passing the
 * property name as a string to both. The User decoration also keeps UserID matched to the object
 * it is given.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// With [DataContract], DataContractSerializer writes only the [DataMember] properties, and
	/// [XmlIgnore] keeps those same properties out of XmlSerializer output.
	/// </summary>
	[DataContract]
	public class AuditEntryDecorator : Decorator<AuditEntry>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// The entry is handed to the base, and every property below goes through Inner instead of
		/// holding its own field.
		/// </summary>
		public AuditEntryDecorator(AuditEntry inner) : base(inner) {}

		[DataMember]
		[XmlIgnore]
		public virtual long AuditEntryID
		{
			get
			{
				return Inner.AuditEntryID;
			}
			set
			{
				// Assigning the current value raises nothing: setting AuditEntryID to 42 when it
				// is already 42 skips both notify calls.
				if(Inner.AuditEntryID != value)
				{
					// Changing is called before the write, so the getter still returns the old
					// value at that point; Changed follows the write.
					NotifyPropertyChanging("AuditEntryID");
					Inner.AuditEntryID = value;
					NotifyPropertyChanged("AuditEntryID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Guid AuditID
		{
			get
			{
				return Inner.AuditID;
			}
			set
			{
				if(Inner.AuditID != value)
				{
					NotifyPropertyChanging("AuditID");
					Inner.AuditID = value;
					NotifyPropertyChanged("AuditID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string Action
		{
			get
			{
				return Inner.Action;
			}
			set
			{
				// String != compares contents, so another instance with the same text counts as
				// unchanged, while null and "" count as different.
				if(Inner.Action != value)
				{
					NotifyPropertyChanging("Action");
					Inner.Action = value;
					NotifyPropertyChanged("Action");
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
				if(Inner.Description != value)
				{
					NotifyPropertyChanging("Description");
					Inner.Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long UserID
		{
			get
			{
				return Inner.UserID;
			}
			set
			{
				if(Inner.UserID != value)
				{
					NotifyPropertyChanging("UserID");
					Inner.UserID = value;
					NotifyPropertyChanged("UserID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual DateTime Time
		{
			get
			{
				return Inner.Time;
			}
			set
			{
				// DateTime != compares ticks only, so two times with equal ticks but a different
				// Kind count as the same.
				if(Inner.Time != value)
				{
					NotifyPropertyChanging("Time");
					Inner.Time = value;
					NotifyPropertyChanged("Time");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string StatusCode
		{
			get
			{
				return Inner.StatusCode;
			}
			set
			{
				if(Inner.StatusCode != value)
				{
					NotifyPropertyChanging("StatusCode");
					Inner.StatusCode = value;
					NotifyPropertyChanged("StatusCode");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Nullable<long> SourceID
		{
			get
			{
				return Inner.SourceID;
			}
			set
			{
				// Nullable.Equals treats two nulls as equal, and null against any value as
				// different, so going from null to 0 notifies.
				if(!Nullable.Equals(Inner.SourceID, value))
				{
					NotifyPropertyChanging("SourceID");
					Inner.SourceID = value;
					NotifyPropertyChanged("SourceID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string BeforeData
		{
			get
			{
				return Inner.BeforeData;
			}
			set
			{
				if(Inner.BeforeData != value)
				{
					NotifyPropertyChanging("BeforeData");
					Inner.BeforeData = value;
					NotifyPropertyChanged("BeforeData");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string AfterData
		{
			get
			{
				return Inner.AfterData;
			}
			set
			{
				if(Inner.AfterData != value)
				{
					NotifyPropertyChanging("AfterData");
					Inner.AfterData = value;
					NotifyPropertyChanged("AfterData");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string EventName
		{
			get
			{
				return Inner.EventName;
			}
			set
			{
				if(Inner.EventName != value)
				{
					NotifyPropertyChanging("EventName");
					Inner.EventName = value;
					NotifyPropertyChanged("EventName");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string Origin
		{
			get
			{
				return Inner.Origin;
			}
			set
			{
				if(Inner.Origin != value)
				{
					NotifyPropertyChanging("Origin");
					Inner.Origin = value;
					NotifyPropertyChanged("Origin");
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
				// Object.Equals on arrays compares references, so a new array with identical bytes
				// still notifies. Bytes changed inside the existing array never reach this setter.
				if(!Object.Equals(Inner.Timestamp, value))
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
				if(Inner.CreatedOn != value)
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
				if(Inner.CreatedBy != value)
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
				if(Inner.LastUpdatedOn != value)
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
				if(Inner.LastUpdatedBy != value)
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
				if(Inner.UniqueID != value)
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		#region Decorations
		/// <summary>
		/// Has no [DataMember], so the serialized form carries UserID but not the User object.
		/// </summary>
		[XmlIgnore]
		public virtual User User
		{
			get
			{
				return Inner.User;
			}
			set
			{
				if(Inner.User != value)
				{
					NotifyPropertyChanging("User");
					Inner.User = value;
					// Keeps the key in step: a user whose UserID is 17 stores 17, and null stores
					// 0. This write bypasses the UserID setter, so only the User notifications are
					// raised.
					Inner.UserID = value == null ? 0 : value.UserID;
					NotifyPropertyChanged("User");
				}
			}
		}
		#endregion

	}

}
