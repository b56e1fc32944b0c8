/*
 * Defines a supplier creditor paid report: a header with a preformatted date range and supplier
 * string and a list of rows. Each row is one paid supplier line with both a ReferenceNumber and a
 * SupplierRef, a matter, a narrative and amounts, and this report has no summary list.
 */
using System;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class SupplierCreditorPaidReportData
	{
		[DataMember]
		public string DateRange { get; set; }

		[DataMember]
		public string Supplier { get; set; }

		[DataMember]
		public List<SupplierCreditorPaidReportDataRow> Rows { get; set; }
	}

	[DataContract]
	public class SupplierCreditorPaidReportDataRow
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
		public string ReferenceNumber { get; set; }

		[DataMember]
		public string SupplierRef { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string Narrative { get; set; }

		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public decimal VAT { get; set; }

		/// <summary>
		/// Stored separately from Amount and VAT, so no sum is enforced here.
		/// </summary>
		[DataMember]
		public decimal Total { get; set; }

		[DataMember]
		public long? DisbursementSetID { get; set; }
	}
}
