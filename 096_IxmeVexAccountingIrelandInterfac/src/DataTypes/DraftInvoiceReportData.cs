/*
 * Carries a draft invoice report: a header of the as-at date and descriptive names, and one row
 * per draft invoice. Each row gives the invoice date, ID and number, client and matter identity,
 * fee earner, acting person and employee, and amounts for disbursements, fees with credit notes
 * and discounts, cost recovery and VAT.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class DraftInvoiceReportData
	{
		[DataMember]
		public DateTime AsAt { get; set; }

		[DataMember]
		public string FeeEarner { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterName { get; set; }

		[DataMember]
		public string DepartmentName { get; set; }

		[DataMember]
		public string Worktype { get; set; }

		[DataMember]
		public List<DraftInvoiceReportDataRow> Rows { get; set; }
	}

	[DataContract]
	public class DraftInvoiceReportDataRow
	{
		[DataMember]
		public DateTime InvoiceDate { get; set; }

		[DataMember]
		public long InvoiceID { get; set; }

		[DataMember]
		public string InvoiceNumber{ get; set; }

		[DataMember]
		public string DepartmentName { get; set; }

		[DataMember]
		public string ClientNumber { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public long ClientID { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterName { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		/// <summary>
		/// FeeEarnerID and ActingPersonID are nullable, but EmployeeID is not, so it always holds a
		/// value and is zero if never set.
		/// </summary>
		[DataMember]
		public long? FeeEarnerID { get; set; }

		[DataMember]
		public long? ActingPersonID { get; set; }

		[DataMember]
		public string EmployeeName { get; set; }

		[DataMember]
		public long EmployeeID { get; set; }

		[DataMember]
		public decimal Disbursements { get; set; }

		/// <summary>
		/// A single combined figure. The row has no separate fee, credit note or discount amounts.
		/// </summary>
		[DataMember]
		public decimal FeesCreditNoteDiscounts { get; set; }

		[DataMember]
		public decimal CostRecovery { get; set; }

		[DataMember]
		public decimal VAT { get; set; }
	}
}
