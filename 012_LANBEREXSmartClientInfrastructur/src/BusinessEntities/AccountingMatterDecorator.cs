/*
 * Wraps a domain AccountingMatter so that client code can read and write its fields with
 * property-change notifications. Every property forwards to the wrapped Inner object, which holds
 * all the data, and this class declares no fields of its own. Each setter compares the incoming
 * value with the stored one. Only when they differ does it call NotifyPropertyChanging, store the
 * value on Inner, then call NotifyPropertyChanged. Setters for related objects also copy the
 * related object's key into the matching ID on Inner. Scalar values are data contract members,
 * while related objects and sets are not, and XmlSerializer skips every property here.
 */
#pragma warning disable 1591

using System;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// DataContract means only members marked DataMember are serialized by DataContractSerializer.
	/// So the ID, amount and audit properties below take part, and the related-object and set
	/// properties further down do not.
	/// </summary>
	[global::System.Runtime.Serialization.DataContract]
	public class AccountingMatterDecorator: Decorator<global::LANBEREX.Infrastructure.Domain.AccountingMatter>
				, System.ComponentModel.INotifyPropertyChanging
	, System.ComponentModel.INotifyPropertyChanged
	, System.ComponentModel.IEditableObject
	{
	#region Constructor
	
		/// <summary>
		/// The wrapped instance is handed to the base Decorator, and the properties below reach it
		/// only through Inner.
		/// </summary>
		public AccountingMatterDecorator(global::LANBEREX.Infrastructure.Domain.AccountingMatter inner) : base (inner)
		{
		}
		#endregion

	#region Augmented instance properties

		/// <summary>
		/// Both attributes appear on every scalar property: DataMember puts it in data contract
		/// serialization, and XmlIgnore keeps XmlSerializer from writing it.
		/// </summary>
		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long AccountingMatterID
		{
			get
			{
					return Inner.AccountingMatterID ;
			}

			set
			{
				// The equality guard means assigning the current value raises no notifications;
				// for long the comparison is by value, so setting 7 over a stored 7 does nothing.
				if (Inner.AccountingMatterID != value)
				{
					// Changing is raised before the assignment, so its handlers still see the old
					// value on Inner; Changed follows once the new value is stored. Swapping the
					// order would let Changing handlers see the new value.
					NotifyPropertyChanging("AccountingMatterID");
					Inner.AccountingMatterID = value ;
					NotifyPropertyChanged("AccountingMatterID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long MatterID
		{
			get
			{
					return Inner.MatterID ;
			}

			set
			{
				if (Inner.MatterID != value)
				{
					NotifyPropertyChanging("MatterID");
					Inner.MatterID = value ;
					NotifyPropertyChanged("MatterID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long OfficeLedgerID
		{
			get
			{
					return Inner.OfficeLedgerID ;
			}

			set
			{
				if (Inner.OfficeLedgerID != value)
				{
					NotifyPropertyChanging("OfficeLedgerID");
					Inner.OfficeLedgerID = value ;
					NotifyPropertyChanged("OfficeLedgerID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long TrustLedgerID
		{
			get
			{
					return Inner.TrustLedgerID ;
			}

			set
			{
				if (Inner.TrustLedgerID != value)
				{
					NotifyPropertyChanging("TrustLedgerID");
					Inner.TrustLedgerID = value ;
					NotifyPropertyChanged("TrustLedgerID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual long DisbursementLedgerID
		{
			get
			{
					return Inner.DisbursementLedgerID ;
			}

			set
			{
				if (Inner.DisbursementLedgerID != value)
				{
					NotifyPropertyChanging("DisbursementLedgerID");
					Inner.DisbursementLedgerID = value ;
					NotifyPropertyChanged("DisbursementLedgerID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> TrustInterestLedgerID
		{
			get
			{
					return Inner.TrustInterestLedgerID ;
			}

			set
			{
				// The lifted != on long? treats two nulls as equal and null versus any number as
				// different. With 5 stored, assigning null fires both notifications; with null
				// stored, assigning null does nothing.
				if (Inner.TrustInterestLedgerID != value)
				{
					NotifyPropertyChanging("TrustInterestLedgerID");
					Inner.TrustInterestLedgerID = value ;
					NotifyPropertyChanged("TrustInterestLedgerID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<decimal> FeesEstimate
		{
			get
			{
					return Inner.FeesEstimate ;
			}

			set
			{
				// Decimal equality ignores scale, so with 10.0 stored, assigning 10.00 counts as
				// no change. Nothing is raised and the stored value keeps its old scale.
				if (Inner.FeesEstimate != value)
				{
					NotifyPropertyChanging("FeesEstimate");
					Inner.FeesEstimate = value ;
					NotifyPropertyChanged("FeesEstimate");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<decimal> DisbursementsEstimate
		{
			get
			{
					return Inner.DisbursementsEstimate ;
			}

			set
			{
				if (Inner.DisbursementsEstimate != value)
				{
					NotifyPropertyChanging("DisbursementsEstimate");
					Inner.DisbursementsEstimate = value ;
					NotifyPropertyChanged("DisbursementsEstimate");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<decimal> AnticipatedTrustDeposit
		{
			get
			{
					return Inner.AnticipatedTrustDeposit ;
			}

			set
			{
				if (Inner.AnticipatedTrustDeposit != value)
				{
					NotifyPropertyChanging("AnticipatedTrustDeposit");
					Inner.AnticipatedTrustDeposit = value ;
					NotifyPropertyChanged("AnticipatedTrustDeposit");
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
				// For byte[] the != operator compares references, not contents. Assigning a fresh
				// array with identical bytes still counts as a change, stores the new array and
				// raises both notifications.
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
		public virtual DateTime CreatedOn
		{
			get
			{
					return Inner.CreatedOn ;
			}

			set
			{
				// DateTime equality compares ticks and ignores Kind. Assigning the same instant
				// marked Utc over one marked Local is treated as unchanged, and the stored Kind
				// stays as it was.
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
				// String != compares contents ordinally, so an equal string built elsewhere is no
				// change. Null and the empty string differ, so replacing null with empty fires
				// notifications.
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
		public virtual Nullable<decimal> ProtectedTrustAmount
		{
			get
			{
					return Inner.ProtectedTrustAmount ;
			}

			set
			{
				if (Inner.ProtectedTrustAmount != value)
				{
					NotifyPropertyChanging("ProtectedTrustAmount");
					Inner.ProtectedTrustAmount = value ;
					NotifyPropertyChanged("ProtectedTrustAmount");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> DebtorPlanID
		{
			get
			{
					return Inner.DebtorPlanID ;
			}

			set
			{
				if (Inner.DebtorPlanID != value)
				{
					NotifyPropertyChanging("DebtorPlanID");
					Inner.DebtorPlanID = value ;
					NotifyPropertyChanged("DebtorPlanID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> RateSetID
		{
			get
			{
					return Inner.RateSetID ;
			}

			set
			{
				if (Inner.RateSetID != value)
				{
					NotifyPropertyChanging("RateSetID");
					Inner.RateSetID = value ;
					NotifyPropertyChanged("RateSetID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> BillingRateSetID
		{
			get
			{
					return Inner.BillingRateSetID ;
			}

			set
			{
				if (Inner.BillingRateSetID != value)
				{
					NotifyPropertyChanging("BillingRateSetID");
					Inner.BillingRateSetID = value ;
					NotifyPropertyChanged("BillingRateSetID");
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
				// Guid compares by value, so reassigning an equal Guid raises nothing.
				if (Inner.UniqueID != value)
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value ;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> CostCentreID
		{
			get
			{
					return Inner.CostCentreID ;
			}

			set
			{
				if (Inner.CostCentreID != value)
				{
					NotifyPropertyChanging("CostCentreID");
					Inner.CostCentreID = value ;
					NotifyPropertyChanged("CostCentreID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<Guid> InvoiceTemplateID
		{
			get
			{
					return Inner.InvoiceTemplateID ;
			}

			set
			{
				if (Inner.InvoiceTemplateID != value)
				{
					NotifyPropertyChanging("InvoiceTemplateID");
					Inner.InvoiceTemplateID = value ;
					NotifyPropertyChanged("InvoiceTemplateID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<bool> TrustInterestApplicable
		{
			get
			{
					// This holds three states, true, false and null; the lifted comparison treats
					// null and false as different, so moving from false to null notifies.
					return Inner.TrustInterestApplicable ;
			}

			set
			{
				if (Inner.TrustInterestApplicable != value)
				{
					NotifyPropertyChanging("TrustInterestApplicable");
					Inner.TrustInterestApplicable = value ;
					NotifyPropertyChanged("TrustInterestApplicable");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> DiscountID
		{
			get
			{
					return Inner.DiscountID ;
			}

			set
			{
				if (Inner.DiscountID != value)
				{
					NotifyPropertyChanging("DiscountID");
					Inner.DiscountID = value ;
					NotifyPropertyChanged("DiscountID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string BillingEntityContact
		{
			get
			{
					return Inner.BillingEntityContact ;
			}

			set
			{
				if (Inner.BillingEntityContact != value)
				{
					NotifyPropertyChanging("BillingEntityContact");
					Inner.BillingEntityContact = value ;
					NotifyPropertyChanged("BillingEntityContact");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> BillingPlanID
		{
			get
			{
					return Inner.BillingPlanID ;
			}

			set
			{
				if (Inner.BillingPlanID != value)
				{
					NotifyPropertyChanging("BillingPlanID");
					Inner.BillingPlanID = value ;
					NotifyPropertyChanged("BillingPlanID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual string EmailNotificationRecipients
		{
			get
			{
					return Inner.EmailNotificationRecipients ;
			}

			set
			{
				if (Inner.EmailNotificationRecipients != value)
				{
					NotifyPropertyChanging("EmailNotificationRecipients");
					Inner.EmailNotificationRecipients = value ;
					NotifyPropertyChanged("EmailNotificationRecipients");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> SpecifiedEmailRecipientEntityID
		{
			get
			{
					return Inner.SpecifiedEmailRecipientEntityID ;
			}

			set
			{
				if (Inner.SpecifiedEmailRecipientEntityID != value)
				{
					NotifyPropertyChanging("SpecifiedEmailRecipientEntityID");
					Inner.SpecifiedEmailRecipientEntityID = value ;
					NotifyPropertyChanged("SpecifiedEmailRecipientEntityID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMember]
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<long> AutoBillingScheduleID
		{
			get
			{
					return Inner.AutoBillingScheduleID ;
			}

			set
			{
				if (Inner.AutoBillingScheduleID != value)
				{
					NotifyPropertyChanging("AutoBillingScheduleID");
					Inner.AutoBillingScheduleID = value ;
					NotifyPropertyChanged("AutoBillingScheduleID");
				}
			}
		}

		/// <summary>
		/// There is no DataMember here, so the related BillingPlan object is left out of data
		/// contract serialization; its key goes through BillingPlanID above.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.BillingPlan BillingPlan
		{
			get
			{
					return Inner.BillingPlan ;
			}

			set
			{
				if (Inner.BillingPlan != value)
				{
					NotifyPropertyChanging("BillingPlan");
					Inner.BillingPlan = value ;
					// This keeps the key in step with the object: a plan with BillingPlanID 12
					// sets BillingPlanID to 12, and null clears it to null. The key is written on
					// Inner directly, so only BillingPlan is announced, not BillingPlanID. Setting
					// BillingPlanID on its own does not touch BillingPlan.
					Inner.BillingPlanID = value == null ? null : value.BillingPlanID;
					NotifyPropertyChanged("BillingPlan");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ChequeRequisition> ChequeRequisitions
		{
			get
			{
					return Inner.ChequeRequisitions ;
			}

			set
			{
				// This fires only when a different set instance is assigned; adding or removing
				// items on the existing set does not pass through this setter.
				if (Inner.ChequeRequisitions != value)
				{
					NotifyPropertyChanging("ChequeRequisitions");
					Inner.ChequeRequisitions = value ;
					NotifyPropertyChanged("ChequeRequisitions");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ControlledMoneyLedger> ControlledMoneyLedgers
		{
			get
			{
					return Inner.ControlledMoneyLedgers ;
			}

			set
			{
				if (Inner.ControlledMoneyLedgers != value)
				{
					NotifyPropertyChanging("ControlledMoneyLedgers");
					Inner.ControlledMoneyLedgers = value ;
					NotifyPropertyChanged("ControlledMoneyLedgers");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.CostCentre CostCentre
		{
			get
			{
					return Inner.CostCentre ;
			}

			set
			{
				if (Inner.CostCentre != value)
				{
					NotifyPropertyChanging("CostCentre");
					Inner.CostCentre = value ;
					// The related object's key is read from CostCenterID and stored as
					// CostCentreID, and null clears the key to null. As with the other related
					// objects, only CostCentre is announced, not CostCentreID.
					Inner.CostCentreID = value == null ? null : value.CostCenterID;
					NotifyPropertyChanged("CostCentre");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.DebtorPlan DebtorPlan
		{
			get
			{
					return Inner.DebtorPlan ;
			}

			set
			{
				if (Inner.DebtorPlan != value)
				{
					NotifyPropertyChanging("DebtorPlan");
					Inner.DebtorPlan = value ;
					// A debtor plan with DebtorPlanID 4 sets DebtorPlanID to 4, and null clears it
					// to null; only DebtorPlan is announced.
					Inner.DebtorPlanID = value == null ? null : value.DebtorPlanID;
					NotifyPropertyChanged("DebtorPlan");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Ledger DisbursementLedger
		{
			get
			{
					return Inner.DisbursementLedger ;
			}

			set
			{
				if (Inner.DisbursementLedger != value)
				{
					NotifyPropertyChanging("DisbursementLedger");
					Inner.DisbursementLedger = value ;
					// DisbursementLedgerID is a non-nullable long, so clearing the ledger writes 0
					// rather than null. Assigning a ledger with LedgerID 30 stores 30, and
					// assigning null stores 0, so in the key 0 stands for no ledger.
					Inner.DisbursementLedgerID = value == null ? 0 : value.LedgerID;
					NotifyPropertyChanged("DisbursementLedger");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Discount Discount
		{
			get
			{
					return Inner.Discount ;
			}

			set
			{
				if (Inner.Discount != value)
				{
					NotifyPropertyChanging("Discount");
					Inner.Discount = value ;
					// Discount follows the same pattern with a nullable key: null clears
					// DiscountID to null, and otherwise the discount's own DiscountID is copied.
					Inner.DiscountID = value == null ? null : value.DiscountID;
					NotifyPropertyChanged("Discount");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Matter Matter
		{
			get
			{
					return Inner.Matter ;
			}

			set
			{
				if (Inner.Matter != value)
				{
					NotifyPropertyChanging("Matter");
					Inner.Matter = value ;
					// MatterID cannot be null, so removing the matter writes 0 to the key, while
					// setting a matter whose MatterID is 8 writes 8.
					Inner.MatterID = value == null ? 0 : value.MatterID;
					NotifyPropertyChanged("Matter");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Ledger OfficeLedger
		{
			get
			{
					return Inner.OfficeLedger ;
			}

			set
			{
				if (Inner.OfficeLedger != value)
				{
					NotifyPropertyChanging("OfficeLedger");
					Inner.OfficeLedger = value ;
					Inner.OfficeLedgerID = value == null ? 0 : value.LedgerID;
					NotifyPropertyChanged("OfficeLedger");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Ledger TrustInterestLedger
		{
			get
			{
					return Inner.TrustInterestLedger ;
			}

			set
			{
				if (Inner.TrustInterestLedger != value)
				{
					NotifyPropertyChanging("TrustInterestLedger");
					Inner.TrustInterestLedger = value ;
					// Unlike the office, trust and disbursement ledgers, the trust interest key is
					// nullable, so clearing this ledger stores null rather than 0.
					Inner.TrustInterestLedgerID = value == null ? null : value.LedgerID;
					NotifyPropertyChanged("TrustInterestLedger");
				}
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		public virtual global::LANBEREX.Infrastructure.Domain.Ledger TrustLedger
		{
			get
			{
					return Inner.TrustLedger ;
			}

			set
			{
				if (Inner.TrustLedger != value)
				{
					NotifyPropertyChanging("TrustLedger");
					Inner.TrustLedger = value ;
					// This works the same as OfficeLedger: the non-nullable key gets the ledger's
					// LedgerID, or 0 when the ledger is removed, and only TrustLedger is
					// announced.
					Inner.TrustLedgerID = value == null ? 0 : value.LedgerID;
					NotifyPropertyChanged("TrustLedger");
				}
			}
		}
		#endregion
	}

}
