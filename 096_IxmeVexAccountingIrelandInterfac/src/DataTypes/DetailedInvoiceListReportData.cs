/*
 * Carries a detailed invoice list report: a header of descriptive strings, nullable invoice date
 * bounds and a snapshot time, and one row per invoice. Each row splits the invoice total into
 * fees, cost recovery, discount, disbursements and other charges, gives a tax figure for each, and
 * adds amount paid, chargeable value and billing ratio.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class DetailedInvoiceListReportData
	{
		/// <summary>
		/// Both bounds are nullable, so either end of the invoice date span can be absent.
		/// </summary>
		[DataMember]
		public DateTime? MinInvoiceDate { get; set; }

		[DataMember]
		public DateTime? MaxInvoiceDate { get; set; }

		[DataMember]
		public DateTime? SnapshotTime { get; set; }

		/// <summary>
		/// Statuses arrive as a single string, not as a list.
		/// </summary>
		[DataMember]
		public string InvoiceStatuses { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		[DataMember]
		public string DivisionName { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterName { get; set; }

		[DataMember]
		public List<DetailedInvoiceListReportRow> Rows { get; set; }
	}

	[DataContract]
	public class DetailedInvoiceListReportRow
	{
		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterTitle { get; set; }

		[DataMember]
		public string ResponsiblePerson { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		[DataMember]
		public DateTime InvoiceDate { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		/// <summary>
		/// The amounts are non-nullable decimals, so any amount that is not set reads as zero
		/// rather than as missing.
		/// </summary>
		[DataMember]
		public decimal InvoiceTotal { get; set; }

		[DataMember]
		public decimal Fees { get; set; }

		[DataMember]
		public decimal FeesTax { get; set; }

		[DataMember]
		public decimal CostRecovery { get; set; }

		[DataMember]
		public decimal CostRecoveryTax { get; set; }

		[DataMember]
		public decimal Discount { get; set; }

		[DataMember]
		public decimal DiscountTax { get; set; }

		[DataMember]
		public decimal Disbursements { get; set; }

		[DataMember]
		public decimal DisbursementTax { get; set; }

		[DataMember]
		public decimal OtherCharges { get; set; }

		[DataMember]
		public decimal OtherTax { get; set; }

		[DataMember]
		public decimal AmountPaid { get; set; }

		[DataMember]
		public decimal ChargeableValue { get; set; }

		[DataMember]
		public decimal BillingRatio { get; set; }
	}
}
