/*
 * Wraps a domain Address so client code can edit it with property-change notifications. All data
 * lives on the wrapped Inner object. When a new value differs from the stored one, each setter
 * calls NotifyPropertyChanging, writes to Inner, then calls NotifyPropertyChanged. Setting Entity
 * also copies the entity's key into EntityID. Scalar fields are data contract members and the
 * Entity object is not, and XmlSerializer skips every property.
 */
#pragma warning disable 1591

using System;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Only the DataMember properties below take part in data contract serialization; Entity is
	/// left out.
	/// </summary>
	[global::System.Runtime.Serialization.DataContract]
	public class AddressDecorator: Decorator<global::LANBEREX.Infrastructure.Domain.Address>
				, System.ComponentModel.INotifyPropertyChanging
	, System.ComponentModel.INotifyPropertyChanged
	, System.ComponentModel.IEditableObject
	{
	#region Constructor
	
		/// <summary>
		/// The wrapped address is handed to the base Decorator, and every property reads and writes
		/// it through Inner.
		/// </summary>
		public AddressDecorator(global::LANBEREX.Infrastructure.Domain.Address inner) : base (inner)
		{
		}
		#endregion

	#region Augmented instance properties

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long AddressID
		{
			get
			{
					return Inner.AddressID ;
			}

			set
			{
				// Equal IDs skip the setter body, so reassigning the current value raises no
				// notifications.
				if (Inner.AddressID != value)
				{
					// Changing comes before the write so its handlers still see the old value;
					// Changed follows once Inner holds the new one.
					NotifyPropertyChanging("AddressID");
					Inner.AddressID = value ;
					NotifyPropertyChanged("AddressID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long EntityID
		{
			get
			{
					return Inner.EntityID ;
			}

			set
			{
				if (Inner.EntityID != value)
				{
					NotifyPropertyChanging("EntityID");
					Inner.EntityID = value ;
					NotifyPropertyChanged("EntityID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string AttentionOf
		{
			get
			{
					return Inner.AttentionOf ;
			}

			set
			{
				// Strings compare by content, so an equal string raises nothing, but going from
				// null to empty, or empty to null, counts as a change and is announced.
				if (Inner.AttentionOf != value)
				{
					NotifyPropertyChanging("AttentionOf");
					Inner.AttentionOf = value ;
					NotifyPropertyChanged("AttentionOf");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string AddressType
		{
			get
			{
					return Inner.AddressType ;
			}

			set
			{
				if (Inner.AddressType != value)
				{
					NotifyPropertyChanging("AddressType");
					Inner.AddressType = value ;
					NotifyPropertyChanged("AddressType");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string AddressLine
		{
			get
			{
					return Inner.AddressLine ;
			}

			set
			{
				if (Inner.AddressLine != value)
				{
					NotifyPropertyChanging("AddressLine");
					Inner.AddressLine = value ;
					NotifyPropertyChanged("AddressLine");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string Suburb
		{
			get
			{
					return Inner.Suburb ;
			}

			set
			{
				if (Inner.Suburb != value)
				{
					NotifyPropertyChanging("Suburb");
					Inner.Suburb = value ;
					NotifyPropertyChanged("Suburb");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string State
		{
			get
			{
					return Inner.State ;
			}

			set
			{
				if (Inner.State != value)
				{
					NotifyPropertyChanging("State");
					Inner.State = value ;
					NotifyPropertyChanged("State");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string PostCode
		{
			get
			{
					return Inner.PostCode ;
			}

			set
			{
				if (Inner.PostCode != value)
				{
					NotifyPropertyChanging("PostCode");
					Inner.PostCode = value ;
					NotifyPropertyChanged("PostCode");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string Country
		{
			get
			{
					return Inner.Country ;
			}

			set
			{
				if (Inner.Country != value)
				{
					NotifyPropertyChanging("Country");
					Inner.Country = value ;
					NotifyPropertyChanged("Country");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual DateTime CreatedOn
		{
			get
			{
					return Inner.CreatedOn ;
			}

			set
			{
				// DateTime equality ignores Kind, so the same instant with a different Kind is
				// treated as unchanged and is not stored.
				if (Inner.CreatedOn != value)
				{
					NotifyPropertyChanging("CreatedOn");
					Inner.CreatedOn = value ;
					NotifyPropertyChanged("CreatedOn");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string CreatedBy
		{
			get
			{
					return Inner.CreatedBy ;
			}

			set
			{
				if (Inner.CreatedBy != value)
				{
					NotifyPropertyChanging("CreatedBy");
					Inner.CreatedBy = value ;
					NotifyPropertyChanged("CreatedBy");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual DateTime LastUpdatedOn
		{
			get
			{
					return Inner.LastUpdatedOn ;
			}

			set
			{
				if (Inner.LastUpdatedOn != value)
				{
					NotifyPropertyChanging("LastUpdatedOn");
					Inner.LastUpdatedOn = value ;
					NotifyPropertyChanged("LastUpdatedOn");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string LastUpdatedBy
		{
			get
			{
					return Inner.LastUpdatedBy ;
			}

			set
			{
				if (Inner.LastUpdatedBy != value)
				{
					NotifyPropertyChanging("LastUpdatedBy");
					Inner.LastUpdatedBy = value ;
					NotifyPropertyChanged("LastUpdatedBy");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual byte[] Timestamp
		{
			get
			{
					return Inner.Timestamp ;
			}

			set
			{
				// Arrays compare by reference. A new array with the same bytes still replaces the
				// stored one and fires both notifications, while the same array instance changed
				// in place never reaches this branch.
				if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value ;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Guid UniqueID
		{
			get
			{
					return Inner.UniqueID ;
			}

			set
			{
				// Guid equality is by value, so an equal Guid is ignored.
				if (Inner.UniqueID != value)
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value ;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		/// <summary>
		/// Without DataMember the Entity object stays out of data contract serialization; the link
		/// is carried by EntityID.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Entity Entity
		{
			get
			{
					return Inner.Entity ;
			}

			set
			{
				// The check uses Entity's == operator, so assigning the instance already held does
				// nothing.
				if (Inner.Entity != value)
				{
					NotifyPropertyChanging("Entity");
					Inner.Entity = value ;
					// EntityID is a non-nullable long, so detaching the entity writes 0, and
					// attaching an entity whose EntityID is 15 writes 15. The key goes straight to
					// Inner, so only Entity is announced, and setting EntityID alone leaves Entity
					// as it was.
					Inner.EntityID = value == null ? 0 : value.EntityID;
					NotifyPropertyChanged("Entity");
				}
			}
		}
		#endregion
	}

}
