/*
 * Wraps an AutoBillingSchedule and republishes its fields as virtual properties backed by Inner.
 * Each setter compares the new value with the stored one and returns silently when they match.
 * Otherwise it brackets the write with NotifyPropertyChanging and NotifyPropertyChanged under the
 * property's name. Every property is both [DataMember] and [XmlIgnore]. The Decorations region is
 * empty, so no setter here updates an ID from an object reference.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class AutoBillingScheduleDecorator : Decorator<AutoBillingSchedule>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// The schedule is passed to the base, and all reads and writes below go through Inner.
		/// </summary>
		public AutoBillingScheduleDecorator(AutoBillingSchedule inner) : base(inner) {}

		[DataMember]
		[XmlIgnore]
		public virtual long AutoBillingScheduleID
		{
			get
			{
				return Inner.AutoBillingScheduleID;
			}
			set
			{
				// Setting AutoBillingScheduleID to 7 when it is already 7 makes neither notify
				// call.
				if(Inner.AutoBillingScheduleID != value)
				{
					NotifyPropertyChanging("AutoBillingScheduleID");
					Inner.AutoBillingScheduleID = value;
					NotifyPropertyChanged("AutoBillingScheduleID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string BillingScheduleName
		{
			get
			{
				return Inner.BillingScheduleName;
			}
			set
			{
				if(Inner.BillingScheduleName != value)
				{
					NotifyPropertyChanging("BillingScheduleName");
					Inner.BillingScheduleName = value;
					NotifyPropertyChanged("BillingScheduleName");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string MatterType
		{
			get
			{
				return Inner.MatterType;
			}
			set
			{
				// String != compares text, so MatterType set to an equal string from another
				// source raises nothing, but null versus "" does notify.
				if(Inner.MatterType != value)
				{
					NotifyPropertyChanging("MatterType");
					Inner.MatterType = value;
					NotifyPropertyChanged("MatterType");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Nullable<decimal> MinimumWIP
		{
			get
			{
				return Inner.MinimumWIP;
			}
			set
			{
				// Nullable.Equals sees null and 0m as different, so clearing a MinimumWIP of 0 to
				// null notifies. Decimal equality ignores trailing zeros, so 5.0m replacing 5.00m
				// does not.
				if(!Nullable.Equals(Inner.MinimumWIP, value))
				{
					NotifyPropertyChanging("MinimumWIP");
					Inner.MinimumWIP = value;
					NotifyPropertyChanged("MinimumWIP");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string LogicOperator
		{
			get
			{
				return Inner.LogicOperator;
			}
			set
			{
				if(Inner.LogicOperator != value)
				{
					NotifyPropertyChanging("LogicOperator");
					Inner.LogicOperator = value;
					NotifyPropertyChanged("LogicOperator");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string InvoiceTemplateID
		{
			get
			{
				return Inner.InvoiceTemplateID;
			}
			set
			{
				if(Inner.InvoiceTemplateID != value)
				{
					NotifyPropertyChanging("InvoiceTemplateID");
					Inner.InvoiceTemplateID = value;
					NotifyPropertyChanged("InvoiceTemplateID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Nullable<decimal> MinimumDisbursements
		{
			get
			{
				return Inner.MinimumDisbursements;
			}
			set
			{
				// Follows the same null and decimal rules as MinimumWIP: 0m to null notifies,
				// 10.0m to 10m does not.
				if(!Nullable.Equals(Inner.MinimumDisbursements, value))
				{
					NotifyPropertyChanging("MinimumDisbursements");
					Inner.MinimumDisbursements = value;
					NotifyPropertyChanged("MinimumDisbursements");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Guid ScheduledJobID
		{
			get
			{
				return Inner.ScheduledJobID;
			}
			set
			{
				// Guid != compares the full value, so a separately created Guid with the same
				// value as the stored one raises nothing.
				if(Inner.ScheduledJobID != value)
				{
					NotifyPropertyChanging("ScheduledJobID");
					Inner.ScheduledJobID = value;
					NotifyPropertyChanged("ScheduledJobID");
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
				// DateTime != compares ticks only; a value differing only in Kind is treated as
				// unchanged.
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
				// Writing the same user name string again leaves LastUpdatedBy silent.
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
