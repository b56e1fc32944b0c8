/*
 * Wraps an InvoiceItem held in Inner and exposes its fields as properties that read from and write
 * straight through to that object. Each setter compares the incoming value with the current one.
 * Only when they differ does it call NotifyPropertyChanging, assign to Inner, and then call
 * NotifyPropertyChanged with the same property name, so listeners get a before and an after event
 * around each real write. The scalar properties are data contract members hidden from XML
 * serialization. The related-object properties at the end are only hidden from XML serialization,
 * and most of them also rewrite the matching id on the inner item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// With DataContract, only members marked DataMember are serialized by the data contract
	/// serializer, so the related-object properties near the end, which lack that attribute, are
	/// left out of that output.
	/// </summary>
	[DataContract]
	public class InvoiceItemDecorator : Decorator<InvoiceItem>
	{

		/// <summary>
		/// The item is handed to the base class, and every property here dereferences Inner. A null
		/// Inner therefore surfaces as a NullReferenceException on the first property access.
		/// </summary>
		public InvoiceItemDecorator(InvoiceItem inner)
			: base(inner)
		{

		}

		/// <summary>
		/// Each scalar property follows this pattern: included in data contract serialization,
		/// skipped by XmlSerializer.
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Int64 InvoiceItemID
		{
			// Reads go to Inner every time with no cached copy, so changes made directly on the
			// inner item are visible here, but they raise no events from this decorator.
			get { return Inner.InvoiceItemID; }
			set
			{
				// The equality guard keeps repeated writes silent: setting 7 when the id is
				// already 7 raises no events and leaves Inner untouched.
				if (Inner.InvoiceItemID != value)
				{
					// Changing is raised while Inner still holds the old value, and Changed only
					// after assignment, so handlers can compare the before and after states.
					NotifyPropertyChanging("InvoiceItemID");
					Inner.InvoiceItemID = value;
					NotifyPropertyChanged("InvoiceItemID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> InvoiceID
		{
			get { return Inner.InvoiceID; }
			set
			{
				// The lifted != on nullable values treats null as distinct from any number.
				// Setting 12 over null notifies, while setting null over null does nothing.
				if (Inner.InvoiceID != value)
				{
					NotifyPropertyChanging("InvoiceID");
					Inner.InvoiceID = value;
					NotifyPropertyChanged("InvoiceID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Int16 ItemType
		{
			get { return Inner.ItemType; }
			set
			{
				// Any Int16 is stored as given; the setter applies no range or value checks.
				if (Inner.ItemType != value)
				{
					NotifyPropertyChanging("ItemType");
					Inner.ItemType = value;
					NotifyPropertyChanged("ItemType");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String Title
		{
			get { return Inner.Title; }
			set
			{
				// String != compares characters, not references, so assigning an equal string
				// built elsewhere raises nothing. Null and the empty string count as different.
				if (Inner.Title != value)
				{
					NotifyPropertyChanging("Title");
					Inner.Title = value;
					NotifyPropertyChanged("Title");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String Summary
		{
			get { return Inner.Summary; }
			set
			{
				if (Inner.Summary != value)
				{
					NotifyPropertyChanging("Summary");
					Inner.Summary = value;
					NotifyPropertyChanged("Summary");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int32> Units
		{
			get { return Inner.Units; }
			set
			{
				// Changing Units does not recompute totals or prices on this decorator; each
				// amount is only ever set by its own setter.
				if (Inner.Units != value)
				{
					NotifyPropertyChanging("Units");
					Inner.Units = value;
					NotifyPropertyChanged("Units");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Decimal UnitPrice
		{
			get { return Inner.UnitPrice; }
			set
			{
				// Decimal equality ignores scale: 1.0m and 1.00m compare equal, so writing 1.00m
				// over 1.0m raises nothing and Inner keeps the 1.0m representation.
				if (Inner.UnitPrice != value)
				{
					NotifyPropertyChanging("UnitPrice");
					Inner.UnitPrice = value;
					NotifyPropertyChanged("UnitPrice");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Decimal Tax
		{
			get { return Inner.Tax; }
			set
			{
				if (Inner.Tax != value)
				{
					NotifyPropertyChanging("Tax");
					Inner.Tax = value;
					NotifyPropertyChanged("Tax");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Decimal> AdjustedTotal
		{
			get { return Inner.AdjustedTotal; }
			set
			{
				// As with the other nullable fields, clearing a set amount to null counts as a
				// change and notifies, while writing null over null is skipped.
				if (Inner.AdjustedTotal != value)
				{
					NotifyPropertyChanging("AdjustedTotal");
					Inner.AdjustedTotal = value;
					NotifyPropertyChanged("AdjustedTotal");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> WorkItemEntryID
		{
			get { return Inner.WorkItemEntryID; }
			set
			{
				if (Inner.WorkItemEntryID != value)
				{
					NotifyPropertyChanging("WorkItemEntryID");
					Inner.WorkItemEntryID = value;
					NotifyPropertyChanged("WorkItemEntryID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> BillingStageID
		{
			get { return Inner.BillingStageID; }
			set
			{
				if (Inner.BillingStageID != value)
				{
					NotifyPropertyChanging("BillingStageID");
					Inner.BillingStageID = value;
					NotifyPropertyChanged("BillingStageID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> DisbursementID
		{
			get { return Inner.DisbursementID; }
			set
			{
				if (Inner.DisbursementID != value)
				{
					NotifyPropertyChanging("DisbursementID");
					Inner.DisbursementID = value;
					NotifyPropertyChanged("DisbursementID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.DateTime> ReferenceDate
		{
			get { return Inner.ReferenceDate; }
			set
			{
				// DateTime equality compares ticks only. A value that differs from the stored one
				// only in its Kind is treated as unchanged and is not written.
				if (Inner.ReferenceDate != value)
				{
					NotifyPropertyChanging("ReferenceDate");
					Inner.ReferenceDate = value;
					NotifyPropertyChanged("ReferenceDate");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Int64 OrderIndex
		{
			get { return Inner.OrderIndex; }
			set
			{
				if (Inner.OrderIndex != value)
				{
					NotifyPropertyChanging("OrderIndex");
					Inner.OrderIndex = value;
					NotifyPropertyChanged("OrderIndex");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Int64 TaxCode
		{
			get { return Inner.TaxCode; }
			set
			{
				// Same guarded write as the other scalars; this setter does not touch Tax or any
				// other amount.
				if (Inner.TaxCode != value)
				{
					NotifyPropertyChanging("TaxCode");
					Inner.TaxCode = value;
					NotifyPropertyChanged("TaxCode");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> ParentInvoiceItemID
		{
			get { return Inner.ParentInvoiceItemID; }
			set
			{
				// Setting this id does not update ParentInvoiceItem; only the ParentInvoiceItem
				// setter keeps the two in step, in the other direction.
				if (Inner.ParentInvoiceItemID != value)
				{
					NotifyPropertyChanging("ParentInvoiceItemID");
					Inner.ParentInvoiceItemID = value;
					NotifyPropertyChanged("ParentInvoiceItemID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
				// For a byte array, != compares references. A new array with identical bytes
				// counts as a change and notifies, while editing the current array in place raises
				// nothing.
				if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.DateTime CreatedOn
		{
			get { return Inner.CreatedOn; }
			set
			{
				// Like ReferenceDate, the check relies on DateTime tick equality.
				if (Inner.CreatedOn != value)
				{
					NotifyPropertyChanging("CreatedOn");
					Inner.CreatedOn = value;
					NotifyPropertyChanged("CreatedOn");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String CreatedBy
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

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.DateTime LastUpdatedOn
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

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String LastUpdatedBy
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

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> FeeEarnerID
		{
			get { return Inner.FeeEarnerID; }
			set
			{
				if (Inner.FeeEarnerID != value)
				{
					NotifyPropertyChanging("FeeEarnerID");
					Inner.FeeEarnerID = value;
					NotifyPropertyChanged("FeeEarnerID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Boolean IsGroupHeader
		{
			get { return Inner.IsGroupHeader; }
			set
			{
				// For Boolean properties, only an actual flip between true and false raises
				// events.
				if (Inner.IsGroupHeader != value)
				{
					NotifyPropertyChanging("IsGroupHeader");
					Inner.IsGroupHeader = value;
					NotifyPropertyChanged("IsGroupHeader");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> AccountID
		{
			get { return Inner.AccountID; }
			set
			{
				if (Inner.AccountID != value)
				{
					NotifyPropertyChanging("AccountID");
					Inner.AccountID = value;
					NotifyPropertyChanged("AccountID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String ReferenceNumber
		{
			get { return Inner.ReferenceNumber; }
			set
			{
				if (Inner.ReferenceNumber != value)
				{
					NotifyPropertyChanging("ReferenceNumber");
					Inner.ReferenceNumber = value;
					NotifyPropertyChanged("ReferenceNumber");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int32> AdjustedUnits
		{
			get { return Inner.AdjustedUnits; }
			set
			{
				if (Inner.AdjustedUnits != value)
				{
					NotifyPropertyChanging("AdjustedUnits");
					Inner.AdjustedUnits = value;
					NotifyPropertyChanged("AdjustedUnits");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Boolean BillAsItemised
		{
			get { return Inner.BillAsItemised; }
			set
			{
				if (Inner.BillAsItemised != value)
				{
					NotifyPropertyChanging("BillAsItemised");
					Inner.BillAsItemised = value;
					NotifyPropertyChanged("BillAsItemised");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Guid UniqueID
		{
			get { return Inner.UniqueID; }
			set
			{
				// Guid comparison is by value, so a separately constructed Guid with the same bits
				// is treated as unchanged.
				if (Inner.UniqueID != value)
				{
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Int64> SourceInvoiceID
		{
			get { return Inner.SourceInvoiceID; }
			set
			{
				if (Inner.SourceInvoiceID != value)
				{
					NotifyPropertyChanging("SourceInvoiceID");
					Inner.SourceInvoiceID = value;
					NotifyPropertyChanged("SourceInvoiceID");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String SupplierName
		{
			get { return Inner.SupplierName; }
			set
			{
				if (Inner.SupplierName != value)
				{
					NotifyPropertyChanging("SupplierName");
					Inner.SupplierName = value;
					NotifyPropertyChanged("SupplierName");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String TaskTypeName
		{
			get { return Inner.TaskTypeName; }
			set
			{
				if (Inner.TaskTypeName != value)
				{
					NotifyPropertyChanging("TaskTypeName");
					Inner.TaskTypeName = value;
					NotifyPropertyChanged("TaskTypeName");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Decimal> AdjustedUnitPrice
		{
			get { return Inner.AdjustedUnitPrice; }
			set
			{
				if (Inner.AdjustedUnitPrice != value)
				{
					NotifyPropertyChanging("AdjustedUnitPrice");
					Inner.AdjustedUnitPrice = value;
					NotifyPropertyChanged("AdjustedUnitPrice");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Decimal> OriginalBillingAmount
		{
			get { return Inner.OriginalBillingAmount; }
			set
			{
				// Each adjusted or original amount is stored independently; none is derived from
				// Units, UnitPrice or Tax in this class.
				if (Inner.OriginalBillingAmount != value)
				{
					NotifyPropertyChanging("OriginalBillingAmount");
					Inner.OriginalBillingAmount = value;
					NotifyPropertyChanged("OriginalBillingAmount");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Nullable<global::System.Decimal> AdjustedOriginalTotal
		{
			get { return Inner.AdjustedOriginalTotal; }
			set
			{
				if (Inner.AdjustedOriginalTotal != value)
				{
					NotifyPropertyChanging("AdjustedOriginalTotal");
					Inner.AdjustedOriginalTotal = value;
					NotifyPropertyChanged("AdjustedOriginalTotal");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String UTBMSTaskCode
		{
			get { return Inner.UTBMSTaskCode; }
			set
			{
				if (Inner.UTBMSTaskCode != value)
				{
					NotifyPropertyChanging("UTBMSTaskCode");
					Inner.UTBMSTaskCode = value;
					NotifyPropertyChanged("UTBMSTaskCode");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String UTBMSActivityCode
		{
			get { return Inner.UTBMSActivityCode; }
			set
			{
				if (Inner.UTBMSActivityCode != value)
				{
					NotifyPropertyChanging("UTBMSActivityCode");
					Inner.UTBMSActivityCode = value;
					NotifyPropertyChanged("UTBMSActivityCode");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String UTBMSExpenseCode
		{
			get { return Inner.UTBMSExpenseCode; }
			set
			{
				if (Inner.UTBMSExpenseCode != value)
				{
					NotifyPropertyChanging("UTBMSExpenseCode");
					Inner.UTBMSExpenseCode = value;
					NotifyPropertyChanged("UTBMSExpenseCode");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.String EmployeeDepartment
		{
			get { return Inner.EmployeeDepartment; }
			set
			{
				if (Inner.EmployeeDepartment != value)
				{
					NotifyPropertyChanging("EmployeeDepartment");
					Inner.EmployeeDepartment = value;
					NotifyPropertyChanged("EmployeeDepartment");
				}
			}
		}

		[DataMember]
		[System.Xml.Serialization.XmlIgnore]
		public virtual global::System.Boolean IsSystem
		{
			get { return Inner.IsSystem; }
			set
			{
				if (Inner.IsSystem != value)
				{
					NotifyPropertyChanging("IsSystem");
					Inner.IsSystem = value;
					NotifyPropertyChanged("IsSystem");
				}
			}
		}
		
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual global::System.Int16 PaymentStatus
        {
            get { return Inner.PaymentStatus; }
            set
            {
                // PaymentStatus takes any Int16 with no validation, just like ItemType.
                if (Inner.PaymentStatus != value)
                {
                    NotifyPropertyChanging("PaymentStatus");
                    Inner.PaymentStatus = value;
                    NotifyPropertyChanged("PaymentStatus");
                }
            }
        }
		
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual global::System.Decimal ItemAmountPaid
        {
            get { return Inner.ItemAmountPaid; }
            set
            {
                // ItemAmountPaid is not checked against any total; any decimal, including a
                // negative one, is accepted.
                if (Inner.ItemAmountPaid != value)
                {
                    NotifyPropertyChanging("ItemAmountPaid");
                    Inner.ItemAmountPaid = value;
                    NotifyPropertyChanged("ItemAmountPaid");
                }
            }
        }

		/// <summary>
		/// Without DataMember, this and the following related-object properties are not part of the
		/// data contract output; only their id properties above are.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual MatterBillingStage BillingStage
		{
			get { return Inner.BillingStage; }
			set
			{
                if (Inner.BillingStage != value)
				{
					NotifyPropertyChanging("BillingStage");
					Inner.BillingStage = value;
                    // The id is written directly on Inner rather than through the BillingStageID
                    // property, so no BillingStageID events are raised, only BillingStage ones.
                    // Assigning a stage whose MatterBillingStageID is 42 makes BillingStageID read
                    // 42, and assigning null clears it.
                    Inner.BillingStageID = value == null ? null : value.MatterBillingStageID;
					NotifyPropertyChanged("BillingStage");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual Disbursement Disbursement
		{
			get { return Inner.Disbursement; }
			set
			{
                if (Inner.Disbursement != value)
				{
					NotifyPropertyChanging("Disbursement");
					Inner.Disbursement = value;
                    // Keeps DisbursementID in step with the assigned object in the same way, also
                    // bypassing the DisbursementID notifications.
                    Inner.DisbursementID = value == null ? null : value.DisbursementID;
					NotifyPropertyChanged("Disbursement");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual Employee FeeEarner
		{
			get { return Inner.FeeEarner; }
			set
			{
                if (Inner.FeeEarner != value)
				{
					NotifyPropertyChanging("FeeEarner");
					Inner.FeeEarner = value;
                    // The id is taken from the employee's EmployeeID and lands in FeeEarnerID, so
                    // the two names differ even though they describe the same link.
                    Inner.FeeEarnerID = value == null ? null : value.EmployeeID;
					NotifyPropertyChanged("FeeEarner");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual Invoice Invoice
		{
			get { return Inner.Invoice; }
			set
			{
                if (Inner.Invoice != value)
				{
					NotifyPropertyChanging("Invoice");
					Inner.Invoice = value;
                    // Sets InvoiceID from the assigned invoice, or null when cleared. Changing
                    // InvoiceID directly later does not update this reference.
                    Inner.InvoiceID = value == null ? null : value.InvoiceID;
					NotifyPropertyChanged("Invoice");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual ObservableSet<InvoiceItem> InvoiceItems
		{
			get { return Inner.InvoiceItems; }
			set
			{
                // No id is synchronised here. Replacing the whole set notifies, but adding or
                // removing items within the current set does not pass through this setter.
                if (Inner.InvoiceItems != value)
				{
					NotifyPropertyChanging("InvoiceItems");
					Inner.InvoiceItems = value;
					NotifyPropertyChanged("InvoiceItems");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual InvoiceItem ParentInvoiceItem
		{
			get { return Inner.ParentInvoiceItem; }
			set
			{
                if (Inner.ParentInvoiceItem != value)
				{
					NotifyPropertyChanging("ParentInvoiceItem");
					Inner.ParentInvoiceItem = value;
                    // This takes the undecorated InvoiceItem, and its InvoiceItemID becomes
                    // ParentInvoiceItemID. Null detaches the item and clears that id.
                    Inner.ParentInvoiceItemID = value == null ? null : value.InvoiceItemID;
					NotifyPropertyChanged("ParentInvoiceItem");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual Invoice SourceInvoice
		{
			get { return Inner.SourceInvoice; }
			set
			{
                if (Inner.SourceInvoice != value)
				{
					NotifyPropertyChanging("SourceInvoice");
					Inner.SourceInvoice = value;
                    // SourceInvoice and Invoice have the same type but feed separate ids,
                    // SourceInvoiceID and InvoiceID, so setting one leaves the other unchanged.
                    Inner.SourceInvoiceID = value == null ? null : value.InvoiceID;
					NotifyPropertyChanged("SourceInvoice");
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public virtual WorkItemEntry WorkItemEntry
		{
			get { return Inner.WorkItemEntry; }
			set
			{
                if (Inner.WorkItemEntry != value)
				{
					NotifyPropertyChanging("WorkItemEntry");
					Inner.WorkItemEntry = value;
                    // The id comes from the entry's EntryID and is stored as WorkItemEntryID. As
                    // with the other links, clearing the entry clears the id, with no
                    // WorkItemEntryID events.
                    Inner.WorkItemEntryID = value == null ? null : value.EntryID;
					NotifyPropertyChanged("WorkItemEntry");
				}
			}
		}
	}
}
