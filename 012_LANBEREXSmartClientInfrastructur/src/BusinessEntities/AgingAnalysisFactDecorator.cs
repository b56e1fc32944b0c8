/*
 * Wraps an AgingAnalysisFact so that bound views are told when its figures change. Every getter
 * reads straight from the wrapped fact in Inner, and every setter writes straight back to it, so
 * the decorator keeps no copy of the data. A setter acts only when the new value differs from the
 * stored one. It then raises the changing notification, stores the value and raises the changed
 * notification, in that order. Writes made on the fact itself, not through the decorator, show up
 * in the getters but raise no notification.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using LANBEREX.Infrastructure.Domain;

	using System.Runtime.Serialization;
	using System.Xml.Serialization;

	/// <summary>
	/// With [DataContract], the data contract serializer writes only members marked [DataMember].
	/// Every property below carries that attribute, while [XmlIgnore] keeps each one out of
	/// XmlSerializer output.
	/// </summary>
	[DataContract]
	public class AgingAnalysisFactDecorator : Decorator<AgingAnalysisFact>, INotifyPropertyChanging, INotifyPropertyChanged, System.ComponentModel.IEditableObject

	{
		/// <summary>
		/// The fact passed here goes to the base decorator, and every property in this class reads
		/// and writes that same instance through Inner.
		/// </summary>
		public AgingAnalysisFactDecorator(AgingAnalysisFact inner)
			: base(inner)
		{
		}

		[DataMember]
		[XmlIgnore]
		public virtual long AgingAnalysisFactID
		{
			get
			{
				return Inner.AgingAnalysisFactID;
			}
			set
			{
				// When the ID is unchanged, this check skips the write and both notifications, so
				// assigning 42 over 42 does nothing and listeners hear only real changes.
				if ( Inner.AgingAnalysisFactID != value )
				{
					// Changing is raised before the inner value is replaced, so listeners can
					// still read the old value; changed is raised afterwards, when the new one is
					// in place.
					NotifyPropertyChanging("AgingAnalysisFactID");
					Inner.AgingAnalysisFactID = value;
					NotifyPropertyChanged("AgingAnalysisFactID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual DateTime Date
		{
			get
			{
				return Inner.Date;
			}
			set
			{
				// DateTime inequality compares ticks only. A value that differs from the stored
				// one only in its Kind (local versus UTC) counts as unchanged and is not written.
				if ( Inner.Date != value )
				{
					NotifyPropertyChanging("Date");
					Inner.Date = value;
					NotifyPropertyChanged("Date");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual int AgingPeriod
		{
			get
			{
				return Inner.AgingPeriod;
			}
			set
			{
				if ( Inner.AgingPeriod != value )
				{
					NotifyPropertyChanging("AgingPeriod");
					Inner.AgingPeriod = value;
					NotifyPropertyChanged("AgingPeriod");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long MatterID
		{
			get
			{
				return Inner.MatterID;
			}
			set
			{
				if ( Inner.MatterID != value )
				{
					NotifyPropertyChanging("MatterID");
					Inner.MatterID = value;
					NotifyPropertyChanged("MatterID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long? FeeEarnerID
		{
			get
			{
				return Inner.FeeEarnerID;
			}
			set
			{
				// The comparison on long? is lifted: null over null is no change, while null over
				// 5 or 5 over null is a change, so clearing the fee earner does notify.
				if ( Inner.FeeEarnerID != value )
				{
					NotifyPropertyChanging("FeeEarnerID");
					Inner.FeeEarnerID = value;
					NotifyPropertyChanged("FeeEarnerID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long ClientID
		{
			get
			{
				return Inner.ClientID;
			}
			set
			{
				if ( Inner.ClientID != value )
				{
					NotifyPropertyChanging("ClientID");
					Inner.ClientID = value;
					NotifyPropertyChanged("ClientID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long DivisionID
		{
			get
			{
				return Inner.DivisionID;
			}
			set
			{
				if ( Inner.DivisionID != value )
				{
					NotifyPropertyChanging("DivisionID");
					Inner.DivisionID = value;
					NotifyPropertyChanged("DivisionID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long ResponsiblePersonID
		{
			get
			{
				return Inner.ResponsiblePersonID;
			}
			set
			{
				if ( Inner.ResponsiblePersonID != value )
				{
					NotifyPropertyChanging("ResponsiblePersonID");
					Inner.ResponsiblePersonID = value;
					NotifyPropertyChanged("ResponsiblePersonID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string ResponsiblePersonDepartment
		{
			get
			{
				return Inner.ResponsiblePersonDepartment;
			}
			set
			{
				// String != compares contents, so assigning an equal string held in a different
				// instance does nothing. Null and empty are different values, and switching
				// between them notifies.
				if ( Inner.ResponsiblePersonDepartment != value )
				{
					NotifyPropertyChanging("ResponsiblePersonDepartment");
					Inner.ResponsiblePersonDepartment = value;
					NotifyPropertyChanged("ResponsiblePersonDepartment");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long ActingPersonID
		{
			get
			{
				return Inner.ActingPersonID;
			}
			set
			{
				if ( Inner.ActingPersonID != value )
				{
					NotifyPropertyChanging("ActingPersonID");
					Inner.ActingPersonID = value;
					NotifyPropertyChanged("ActingPersonID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string ActingPersonDepartment
		{
			get
			{
				return Inner.ActingPersonDepartment;
			}
			set
			{
				if ( Inner.ActingPersonDepartment != value )
				{
					NotifyPropertyChanging("ActingPersonDepartment");
					Inner.ActingPersonDepartment = value;
					NotifyPropertyChanged("ActingPersonDepartment");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long? IntroducerID
		{
			get
			{
				return Inner.IntroducerID;
			}
			set
			{
				if ( Inner.IntroducerID != value )
				{
					NotifyPropertyChanging("IntroducerID");
					Inner.IntroducerID = value;
					NotifyPropertyChanged("IntroducerID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string MatterCategory
		{
			get
			{
				return Inner.MatterCategory;
			}
			set
			{
				if ( Inner.MatterCategory != value )
				{
					NotifyPropertyChanging("MatterCategory");
					Inner.MatterCategory = value;
					NotifyPropertyChanged("MatterCategory");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string FeeEarnerDepartment
		{
			get
			{
				return Inner.FeeEarnerDepartment;
			}
			set
			{
				if ( Inner.FeeEarnerDepartment != value )
				{
					NotifyPropertyChanging("FeeEarnerDepartment");
					Inner.FeeEarnerDepartment = value;
					NotifyPropertyChanged("FeeEarnerDepartment");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal WIP
		{
			get
			{
				return Inner.WIP;
			}
			set
			{
				// Decimal equality ignores scale. Setting WIP to 10.00 when it holds 10.0 counts
				// as no change, and the stored value keeps its old scale.
				if ( Inner.WIP != value )
				{
					NotifyPropertyChanging("WIP");
					Inner.WIP = value;
					NotifyPropertyChanged("WIP");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal AdjustedWIP
		{
			get
			{
				return Inner.AdjustedWIP;
			}
			set
			{
				if ( Inner.AdjustedWIP != value )
				{
					NotifyPropertyChanging("AdjustedWIP");
					Inner.AdjustedWIP = value;
					NotifyPropertyChanged("AdjustedWIP");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal CostRecovery
		{
			get
			{
				return Inner.CostRecovery;
			}
			set
			{
				if ( Inner.CostRecovery != value )
				{
					NotifyPropertyChanging("CostRecovery");
					Inner.CostRecovery = value;
					NotifyPropertyChanged("CostRecovery");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal Disbursement
		{
			get
			{
				return Inner.Disbursement;
			}
			set
			{
				if ( Inner.Disbursement != value )
				{
					NotifyPropertyChanging("Disbursement");
					Inner.Disbursement = value;
					NotifyPropertyChanged("Disbursement");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal AnticipatedDisbursement
		{
			get
			{
				return Inner.AnticipatedDisbursement;
			}
			set
			{
				if ( Inner.AnticipatedDisbursement != value )
				{
					NotifyPropertyChanging("AnticipatedDisbursement");
					Inner.AnticipatedDisbursement = value;
					NotifyPropertyChanged("AnticipatedDisbursement");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal Debtors
		{
			get
			{
				return Inner.Debtors;
			}
			set
			{
				if ( Inner.Debtors != value )
				{
					NotifyPropertyChanging("Debtors");
					Inner.Debtors = value;
					NotifyPropertyChanged("Debtors");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual decimal DebtorCredits
		{
			get
			{
				return Inner.DebtorCredits;
			}
			set
			{
				if ( Inner.DebtorCredits != value )
				{
					NotifyPropertyChanging("DebtorCredits");
					Inner.DebtorCredits = value;
					NotifyPropertyChanged("DebtorCredits");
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
				// For byte[], != compares references, not contents. A new array with the same
				// bytes counts as a change and notifies, while editing the stored array's bytes in
				// place never passes through this setter.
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
				// CreatedOn uses the same tick-only DateTime comparison as Date.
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
				// Like every property here, this setter does no validation, so null or a string of
				// any length reaches the fact as given.
				if ( Inner.LastUpdatedBy != value )
				{
					NotifyPropertyChanging("LastUpdatedBy");
					Inner.LastUpdatedBy = value;
					NotifyPropertyChanged("LastUpdatedBy");
				}
			}
		}
	}
}
