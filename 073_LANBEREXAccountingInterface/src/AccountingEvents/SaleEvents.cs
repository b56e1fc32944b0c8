using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
	/// <summary>
	/// Sale event carrying SaleEventData; its type is always Sale.
	/// </summary>
	public class SaleEvent : AccountingEvent<SaleEventData>
	{
		public SaleEvent() : base(Constants.AccountingEventType.Sale)
		{ }
	}

	/// <summary>
	/// All the data required to create a sale.
	/// </summary>
	[DataContract]
	public class SaleEventData
	{
		#region data members

		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		/// <summary>
		/// Nullable; BillingEntityName may be sent without fetching the entity.
		/// </summary>
		[DataMember]
		public long? BillingEntityID { get; set; }

		/// <summary>
		/// Provided separately from Billing Entity ID to allow for quick display and logging without also fetching the Billing Entity.
		/// </summary>
		[DataMember]
		public string BillingEntityName { get; set; }

		[DataMember]
		public string BillingEntityContact { get; set; }

		[DataMember]
		public string BillingEntityAddress { get; set; }

		[DataMember]
		public DateTime? DueDate { get; set; }

		/// <summary>
		/// This is typically set to date of the earliest included line item
		/// </summary>
		[DataMember]
		public DateTime? DisplayDate { get; set; }

		[DataMember]
		public DateTime? SentDate { get; set; }

		[DataMember]
		public DateTime? BillingPeriodStart { get; set; }

		[DataMember]
		public DateTime? BillingPeriodEnd { get; set; }

		[DataMember]
		public bool IsDraft { get; set; }

		[DataMember]
		public string InvoiceTitle { get; set; }

		[DataMember]
		public string Notes { get; set; }

		/// <summary>
		/// Line items; each may nest further items through SubItems.
		/// </summary>
		[DataMember]
		public IList<SaleLineItem> LineItems { get; set; }

		/// <summary>
		/// When null, the event creates a new invoice rather than updating one.
		/// </summary>
		[DataMember]
		public long? InvoiceID { get; set; } // If set, causes the event to update an existing invoice

		[DataMember]
		public bool IncludesTax { get; set; }

		/// <summary>
		/// Only to be used for calculating split penalty interest
		/// </summary>
		[DataMember]
		public List<LedgerEntry> LedgerEntries { get; set; }

		/// <summary>
		/// Nullable: null means no balance was supplied, which differs from a zero balance.
		/// </summary>
		[DataMember]
		public decimal? Balance { get; set; }

		/// <summary>
		/// User Time, in UTC
		/// </summary>
		[DataMember]
		public DateTime? BalanceAsOf { get; set; }

		[DataMember] public Guid? TemplateID { get; set; }


		[DataMember]
		public string Comments { get; set; }

		[DataMember]
		public bool RecreateNew { get; set; }

		/// <summary>
		/// Nullable amount; null means nothing was stated as retained.
		/// </summary>
		[DataMember]
		public decimal? RetainedAmount { get; set; }

		// Debtor Management
		[DataMember]
		public long? DebtorPlanID { get; set; }

		/// <summary>
		/// Days spent at the current debtor stage; null when no debtor plan applies.
		/// </summary>
		[DataMember]
		public int? DebtorStageDays { get; set; }

		[DataMember]
		public DateTime? DebtorNoticeSentOn { get; set; }

		/// <summary>
		/// Shared by all invoices produced from one split, so they can be found together.
		/// </summary>
		[DataMember]
		public Guid? SplitInvoiceSetID { get; set; }

		[DataMember]
		public long? AutoBillingScheduleID { get; set; }

		[DataMember]
		public decimal DisbursementsPaid { get; set; }

		/// <summary>
		/// Raw short code; no enum is bound to it here.
		/// </summary>
		[DataMember]
		public short? Status { get; set; }

		#endregion
	}

	/// <summary>
	/// One invoice line. Which optional ID may be set depends on ItemType, as the member notes
	/// state.
	/// </summary>
	[DataContract]
	public class SaleLineItem
	{
		[DataMember]
		public Interface.Constants.InvoiceItemType ItemType { get; set; }

		/// <summary>
		/// Can only be set if ItemType=WorkItem
		/// </summary>
		[DataMember]
		public long? WorkItemEntryID { get; set; }

		/// <summary>
		/// Can only be set if ItemType=Disbursement
		/// </summary>
		[DataMember]
		public long? DisbursementID { get; set; }

		/// <summary>
		/// Can only be set if ItemType=Adjustment, AdjustmentPercent, DiscountAmount, DiscountPercent, Expense, NonBillable
		/// </summary>
		[DataMember]
		public long? AccountID { get; set; }

		/// <summary>
		/// Must be null unless ItemType=Adjustment.
		/// </summary>
		[DataMember]
		public DateTime? Date { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Notes { get; set; }

		/// <summary>
		/// Whole units; total before adjustment is Units times UnitPrice, e.g. 6 x 50.00 = 300.00.
		/// </summary>
		[DataMember]
		public int Units { get; set; }

		[DataMember]
		public decimal UnitPrice { get; set; }

		/// <summary>
		/// Only set for work item whose total has been adjusted.  Represents the original amount calculated from units and unit price
		/// </summary>
		[DataMember]
		public decimal? AdjustedOriginalTotal { get; set; }

		/// <summary>
		/// Only set for a time entry whose total has been adjusted.  Represents the original total of units after adjusting.
		/// </summary>
		[DataMember]
		public int? AdjustedUnits { get; set; }

		/// <summary>
		/// Only set for work items whose total has been adjusted.  Represents the adjusted total after calculating units and unit price
		/// and then adjusting.
		/// </summary>
		[DataMember]
		public decimal? AdjustedTotal { get; set; }

		/// <summary>
		/// Only set for work item whose unit price has been adjusted.  Represents the original work item unit price before adjustment
		/// </summary>
		[DataMember]
		public decimal? AdjustedUnitPrice { get; set; }

		/// <summary>
		/// Signifies the original total billing amount when work items are split due to multiple stages.
		/// </summary>
		[DataMember]
		public decimal? OriginalBillingAmount { get; set; }

		[DataMember]
		public bool BillAsItemised { get; set; }

		/// <summary>
		/// Tax amount for this line, kept apart from the unit price.
		/// </summary>
		[DataMember]
		public decimal Tax { get; set; }

		/// <summary>
		/// Can only be set if ItemType is TimeEntry, FixedPriceEntry or Disbursement
		/// </summary>
		[DataMember]
		public long TaxCodeID { get; set; }

		/// <summary>
		/// Can only be set if ItemType is TimeEntry, FixedPriceEntry
		/// </summary>
		[DataMember]
		public long? FeeEarnerID { get; set; }

		/// <summary>
		/// Child lines of a grouped item; may be null or empty for a plain line.
		/// </summary>
		[DataMember]
		public IList<SaleLineItem> SubItems { get; set; }

		[DataMember]
		public string ReferenceNumber { get; set; }

		[DataMember]
		public DateTime? ReferenceDate { get; set; }

		[DataMember]
		public long? SourceMatterID { get; set; }

		[DataMember]
		public long? SourceInvoiceID { get; set; }

		[DataMember]
		public string SupplierName { get; set; }

		[DataMember]
		public string TaskTypeName { get; set; }

		[DataMember]
		public string Summary { get; set; }

		[DataMember]
		public string UTBMSExpenseCode { get; set; }

		[DataMember]
		public string UTBMSTaskCode { get; set; }

		[DataMember]
		public string UTBMSActivityCode { get; set; }

		[DataMember]
		public long? BillingStageID { get; set; }

		/// <summary>
		/// Sort key for presenting lines in their set order.
		/// </summary>
		[DataMember]
		public long OrderIndex { get; set; }

		[DataMember]
		public string WorkItemTypeName { get; set; }


		[DataMember]
		public bool IsSystem { get; set; }

		[DataMember]
		public string EmployeeDepartment { get; set; }

		/// <summary>
		/// Portion of this line already paid; read alongside PaymentStatus.
		/// </summary>
		[DataMember]
		public decimal AmountPaid { get; set; }

		[DataMember]
		public short PaymentStatus { get; set; }
	}


}
