/*
 * Wraps a BankFeedFirm and forwards its fields through virtual properties to Inner. A setter
 * returns without effect when the new value equals the old. Otherwise it calls
 * NotifyPropertyChanging, writes, then NotifyPropertyChanged with the property's name. All
 * properties, including Password and ProviderSessionToken, are [DataMember], so
 * DataContractSerializer writes them. [XmlIgnore] keeps them all out of XmlSerializer output.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class BankFeedFirmDecorator : Decorator<BankFeedFirm>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// The firm object is handed to the base, and every property below goes through Inner.
		/// </summary>
		public BankFeedFirmDecorator(BankFeedFirm inner) : base(inner) {}

		[DataMember]
		[XmlIgnore]
		public virtual long BankFeedFirmID
		{
			get
			{
				return Inner.BankFeedFirmID;
			}
			set
			{
				// Assigning the stored BankFeedFirmID again, for instance 9 over 9, skips both
				// notify calls.
				if(Inner.BankFeedFirmID != value)
				{
					NotifyPropertyChanging("BankFeedFirmID");
					Inner.BankFeedFirmID = value;
					NotifyPropertyChanged("BankFeedFirmID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Guid FirmSiteID
		{
			get
			{
				return Inner.FirmSiteID;
			}
			set
			{
				// Guid != compares by value, so an equal FirmSiteID from another source is treated
				// as unchanged.
				if(Inner.FirmSiteID != value)
				{
					NotifyPropertyChanging("FirmSiteID");
					Inner.FirmSiteID = value;
					NotifyPropertyChanged("FirmSiteID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string UserName
		{
			get
			{
				return Inner.UserName;
			}
			set
			{
				if(Inner.UserName != value)
				{
					NotifyPropertyChanging("UserName");
					Inner.UserName = value;
					NotifyPropertyChanged("UserName");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string Password
		{
			get
			{
				return Inner.Password;
			}
			set
			{
				if(Inner.Password != value)
				{
					NotifyPropertyChanging("Password");
					Inner.Password = value;
					NotifyPropertyChanged("Password");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool Enabled
		{
			get
			{
				return Inner.Enabled;
			}
			set
			{
				// Toggling Enabled from false to true notifies once, and setting true again raises
				// nothing.
				if(Inner.Enabled != value)
				{
					NotifyPropertyChanging("Enabled");
					Inner.Enabled = value;
					NotifyPropertyChanged("Enabled");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Nullable<DateTime> LastProviderLoginOn
		{
			get
			{
				return Inner.LastProviderLoginOn;
			}
			set
			{
				// Nullable.Equals treats two nulls as equal and null against any date as
				// different; two dates compare by ticks only, ignoring Kind.
				if(!Nullable.Equals(Inner.LastProviderLoginOn, value))
				{
					NotifyPropertyChanging("LastProviderLoginOn");
					Inner.LastProviderLoginOn = value;
					NotifyPropertyChanged("LastProviderLoginOn");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string ProviderSessionToken
		{
			get
			{
				return Inner.ProviderSessionToken;
			}
			set
			{
				if(Inner.ProviderSessionToken != value)
				{
					NotifyPropertyChanging("ProviderSessionToken");
					Inner.ProviderSessionToken = value;
					NotifyPropertyChanged("ProviderSessionToken");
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
				// Array comparison is by reference, so a new array holding the same bytes still
				// notifies.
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
				// Equal ticks mean equal here, even if the DateTime Kind differs.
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
				// String != compares text, so the same LastUpdatedBy value written twice notifies
				// only the first time it differs.
				if(Inner.LastUpdatedBy != value)
				{
					NotifyPropertyChanging("LastUpdatedBy");
					Inner.LastUpdatedBy = value;
					NotifyPropertyChanged("LastUpdatedBy");
				}
			}
		}
		#region Decorations
		#endregion

	}

}
