/*
 * Carries a fee earner profitability report and its criteria. The header names a fee earner and a
 * billing period, and each row pairs an invoice's profit costs with its timed value for one
 * matter. Cancelled invoices come back in a second list of the same row type. The criteria take an
 * optional billed period and employee.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class FeeEarnerProfitabilityReportData
	{
		[DataMember]
		public string FeeEarner { get; set; }

		[DataMember]
		public DateTime BillingPeriodStart { get; set; }

		[DataMember]
		public DateTime BillingPeriodEnd { get; set; }

		[DataMember]
		public List<FeeEarnerProfitabilityReportDataRow> Rows { get; set; }

		/// <summary>
		/// Uses the same row type as Rows, so both lists carry identical columns.
		/// </summary>
		[DataMember]
		public List<FeeEarnerProfitabilityReportDataRow> CancelledInvoices { get; set; }
	}

	[DataContract]
	public class FeeEarnerProfitabilityReportDataRow
	{
		[DataMember]
		public string EmployeeName { get; set; }

		[DataMember]
		public string EmployeeNumber { get; set; }

		[DataMember]
		public long FeeEarnerID { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string ClientNumber { get; set; }

		[DataMember]
		public string MatterName { get; set; }

		[DataMember]
		public string Worktype { get; set; }

		[DataMember]
		public decimal ProfitCosts { get; set; }

		[DataMember]
		public decimal TimedValue { get; set; }

		[DataMember]
		public DateTime BillDate { get; set; }

		[DataMember]
		public string BillNumber { get; set; }

		[DataMember]
		public long InvoiceID { get; set; }
	}


	[DataContract]
	public class FeeEarnerProfitabilityReportCriteria
	{
		/// <summary>
		/// BilledPeriod is a field, not a property. DataMember serializes it all the same, and it
		/// starts as null.
		/// </summary>
		[DataMember]
		public Range<DateTime?>? BilledPeriod = null;

		[DataMember]
		public long? EmployeeID { get; set; }
	}
}
