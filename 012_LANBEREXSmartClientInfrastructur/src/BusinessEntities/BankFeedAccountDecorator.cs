/*
 * Wraps a BankFeedAccount and exposes its fields as virtual properties that read and write Inner.
 * Each setter notifies before and after a write, and only when the value actually changes. The
 * BankFeedSite decoration stores the reference and copies its BankFeedSiteID into the key. The
 * transaction set is exposed as a whole object, so only replacing it notifies.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class BankFeedAccountDecorator : Decorator<BankFeedAccount>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		public BankFeedAccountDecorator(BankFeedAccount inner) : base(inner) {}

		[DataMember]
		[XmlIgnore]
		public virtual long BankFeedAccountID
		{
			get
			{
				return Inner.BankFeedAccountID;
			}
			set
			{
				// Setting BankFeedAccountID to its current value, for instance 12 to 12, makes no
				// notify calls.
				if(Inner.BankFeedAccountID != value)
				{
					NotifyPropertyChanging("BankFeedAccountID");
					Inner.BankFeedAccountID = value;
					NotifyPropertyChanged("BankFeedAccountID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long BankFeedSiteID
		{
			get
			{
				return Inner.BankFeedSiteID;
			}
			set
			{
				if(Inner.BankFeedSiteID != value)
				{
					NotifyPropertyChanging("BankFeedSiteID");
					Inner.BankFeedSiteID = value;
					NotifyPropertyChanged("BankFeedSiteID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string RefreshStatus
		{
			get
			{
				return Inner.RefreshStatus;
			}
			set
			{
				// String != compares contents, so an equal RefreshStatus text raises nothing,
				// while null versus "" notifies.
				if(Inner.RefreshStatus != value)
				{
					NotifyPropertyChanging("RefreshStatus");
					Inner.RefreshStatus = value;
					NotifyPropertyChanged("RefreshStatus");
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
				// Object.Equals compares array references, so a copy with the same bytes still
				// counts as a change.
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

		#region Decorations
		/// <summary>
		/// Has no [DataMember], so only BankFeedSiteID is serialized, not the site object.
		/// </summary>
		[XmlIgnore]
		public virtual BankFeedSite BankFeedSite
		{
			get
			{
				return Inner.BankFeedSite;
			}
			set
			{
				if(Inner.BankFeedSite != value)
				{
					NotifyPropertyChanging("BankFeedSite");
					Inner.BankFeedSite = value;
					// Site 5 stores 5 in BankFeedSiteID, and null stores 0. The write goes to
					// Inner directly, so no BankFeedSiteID notification is raised.
					Inner.BankFeedSiteID = value == null ? 0 : value.BankFeedSiteID;
					NotifyPropertyChanged("BankFeedSite");
				}
			}
		}

		[XmlIgnore]
		public virtual ObservableSet<BankFeedTransaction> BankFeedTransactions
		{
			get
			{
				return Inner.BankFeedTransactions;
			}
			set
			{
				// Only assigning a different set object is detected. Adding or removing items in
				// the current set never passes through here.
				if(Inner.BankFeedTransactions != value)
				{
					NotifyPropertyChanging("BankFeedTransactions");
					Inner.BankFeedTransactions = value;
					NotifyPropertyChanged("BankFeedTransactions");
				}
			}
		}
		#endregion

	}

}
