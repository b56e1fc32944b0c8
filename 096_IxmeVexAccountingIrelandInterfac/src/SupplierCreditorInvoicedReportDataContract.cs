/*
 * Defines a supplier creditor invoiced report: a header with a date range and a supplier as
 * preformatted strings, a list of detail rows and a separate list of summary rows. Each detail row
 * is one invoice line with nominal code, account, matter, narrative and amounts. Each summary row
 * carries only a nominal code and amounts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class SupplierCreditorInvoicedReportData
	{
		[DataMember]
		public string DateRange { get; set; }

		[DataMember]
		public string Supplier { get; set; }

		[DataMember]
		public List<SupplierCreditorInvoicedReportDataRow> Rows { get; set; }

		[DataMember]
		public List<SupplierCreditorInvoicedReportSummaryDataRow> SummaryRows { get; set; }
	}

	[DataContract]
	public class SupplierCreditorInvoicedReportDataRow
	{
		[DataMember]
		public string SupplierName { get; set; }

		[DataMember]
		public string NominalCode { get; set; }

		[DataMember]
		public string AccountName { get; set; }

		[DataMember]
		public DateTime? InvoiceDate { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string Narrative { get; set; }

		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public decimal VAT { get; set; }

		/// <summary>
		/// Stored, not computed, so nothing here keeps Total equal to Amount plus VAT, in either
		/// row type.
		/// </summary>
		[DataMember]
		public decimal Total { get; set; }

		/// <summary>
		/// Nullable, so a row need not reference a disbursement set.
		/// </summary>
		[DataMember]
		public long? DisbursementSetID { get; set; }
	}

	[DataContract]
	public class SupplierCreditorInvoicedReportSummaryDataRow
	{
		[DataMember]
		public string NominalCode { get; set; }

		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public decimal VAT { get; set; }

		[DataMember]
		public decimal Total { get; set; }
	}
}
