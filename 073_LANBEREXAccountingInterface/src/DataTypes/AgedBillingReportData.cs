/*
 * Carries a generated aged billing report. The header echoes the criteria values (age ranges,
 * balance date and billing-amount flag) alongside resolved division, person and grouping names.
 * The report then has one row per matter. Each row splits three balances, debt, disbursements and
 * WIP, into a total plus period buckets numbered 0 to 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class AgedBillingReportData
	{
		[DataMember]
		public string DivisionName { get; set; }

		[DataMember]
		public IList<Range<DateTime?>> AgeRanges { get; set; }

		[DataMember]
		public string ResponsiblePerson { get; set; }

		[DataMember]
		public string ActingPerson { get; set; }

		[DataMember]
		public IList<AgedBillingReportDataRow> Rows { get; set; }

		[DataMember]
		public string GroupingName { get; set; }

		[DataMember]
		public DateTime? BalanceAsAt { get; set; }

		[DataMember]
		public bool ReportOnBillingAmount { get; set; }

	}

	[DataContract]
	public class AgedBillingReportDataRow
	{
		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterDetails { get; set; }

		[DataMember]
		public string ResponsiblePerson { get; set; }

		[DataMember]
		public string ActingPerson { get; set; }

		[DataMember]
		public decimal TotalDebt { get; set; }

		/// <summary>
		/// A row has exactly three bucket fields for each balance type, and this does not depend on
		/// how many entries AgeRanges lists.
		/// </summary>
		[DataMember]
		public decimal AgingDebtorsPeriod0Total { get; set; }

		[DataMember]
		public decimal AgingDebtorsPeriod1Total { get; set; }

		[DataMember]
		public decimal AgingDebtorsPeriod2Total { get; set; }

		[DataMember]
		public decimal TotalDisbursement { get; set; }

		[DataMember]
		public decimal AgingDisbursementPeriod0Total { get; set; }

		[DataMember]
		public decimal AgingDisbursementPeriod1Total { get; set; }

		[DataMember]
		public decimal AgingDisbursementPeriod2Total { get; set; }
		
		[DataMember]
		public decimal TotalWIP { get; set; }

		[DataMember]
		public decimal AgingWIPPeriod0Total { get; set; }

		[DataMember]
		public decimal AgingWIPPeriod1Total { get; set; }

		[DataMember]
		public decimal AgingWIPPeriod2Total { get; set; }

	}
}
