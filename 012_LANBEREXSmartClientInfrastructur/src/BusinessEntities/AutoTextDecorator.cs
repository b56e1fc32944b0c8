/*
 * Wraps an AutoText and forwards each field through a virtual property to Inner. A setter skips
 * the write when the value is unchanged. Otherwise it calls NotifyPropertyChanging, stores the
 * value and calls NotifyPropertyChanged with the property's name. All properties are [DataMember]
 * and [XmlIgnore], and the Decorations region adds nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class AutoTextDecorator : Decorator<AutoText>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// The wrapped AutoText goes to the base, and every property below reaches it through
		/// Inner.
		/// </summary>
		public AutoTextDecorator(AutoText inner) : base(inner) {}

		[DataMember]
		[XmlIgnore]
		public virtual long AutoTextID
		{
			get
			{
				return Inner.AutoTextID;
			}
			set
			{
				// Setting AutoTextID to its current value, say 3 to 3, makes no notify calls.
				if(Inner.AutoTextID != value)
				{
					NotifyPropertyChanging("AutoTextID");
					Inner.AutoTextID = value;
					NotifyPropertyChanged("AutoTextID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual short Type
		{
			get
			{
				return Inner.Type;
			}
			set
			{
				// Type is a short, so an int value must be cast by the caller; the comparison is
				// then a plain numeric one.
				if(Inner.Type != value)
				{
					NotifyPropertyChanging("Type");
					Inner.Type = value;
					NotifyPropertyChanged("Type");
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
				if(Inner.Name != value)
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
		public virtual string Shortcut
		{
			get
			{
				return Inner.Shortcut;
			}
			set
			{
				// String != compares text: "abc" replacing an equal "abc" is silent, while null
				// replacing "" notifies.
				if(Inner.Shortcut != value)
				{
					NotifyPropertyChanging("Shortcut");
					Inner.Shortcut = value;
					NotifyPropertyChanged("Shortcut");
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
				// Setting IsDeleted only writes the flag and notifies. Nothing else on the wrapper
				// changes with it.
				if(Inner.IsDeleted != value)
				{
					NotifyPropertyChanging("IsDeleted");
					Inner.IsDeleted = value;
					NotifyPropertyChanged("IsDeleted");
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
				// Arrays compare by reference here, so an equal-content copy still notifies, and
				// in-place edits to the array bypass this setter.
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
				// Two DateTimes with equal ticks are equal regardless of Kind, so such a change
				// raises nothing.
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
				// Guid values compare by content; reassigning the same UniqueID is silent.
				if(Inner.UniqueID != value)
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}
		#region Decorations
		#endregion

	}

}
