/*
 * Defines a consolidated tax report and the criteria that go with it. The report holds a journal
 * name, a reporting method, a period and a list of entries. Each entry is one transaction line,
 * with supply and acquisition amounts, their tax and an IsSupply flag. The criteria carry a
 * journal id, an accrual flag, a period, an optional billing period and a list of tax code names.
 */
using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface
{
    [DataContract]
    public class OutsourceConsolidatedTaxReportData
    {
		[DataMember]
		public List<OutsourceConsolidatedTaxReportDataRow> Entries { get; set; }

		[DataMember]
		public string JournalName { get; set; }

		[DataMember]
		public string ReportingMethod { get; set; }

		[DataMember]
		public DateTime PeriodStart { get; set; }

		[DataMember]
		public DateTime PeriodEnd { get; set; }
    }

	[DataContract]
	public class OutsourceConsolidatedTaxReportDataRow
	{
		[DataMember]
		public long TransactionID { get; set; }

		[DataMember]
		public DateTime TransactionDate { get; set; }

		[DataMember]
		public string ReferenceNumber { get; set; }

		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// A numeric id, while TaxCodeName and TaxCodeDisplayName are strings; the criteria list
		/// tax codes by name, not by this id.
		/// </summary>
		[DataMember]
		public long TaxCode { get; set; }

		[DataMember]
		public string TaxCodeName { get; set; }

		[DataMember]
		public decimal SupplyAmount { get; set; }

		/// <summary>
		/// Only the tax amounts are nullable, so a row can hold a supply or acquisition amount with
		/// no tax recorded against it.
		/// </summary>
		[DataMember]
		public decimal? TaxCollected { get; set; }

		[DataMember]
		public decimal AcquisitionAmount { get; set; }

		[DataMember]
		public decimal? TaxPaid { get; set; }

        [DataMember]
        public string TaxCodeDisplayName { get; set; }

		[DataMember]
		public string AccountCode { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string TransactionType { get; set; }

		[DataMember]
		public string SupplierReference { get; set; }

		[DataMember]
		public bool IsSupply { get; set; }
	}

	[DataContract]
    public class OutsourceGSTReportingCriteria
    {
		[DataMember]
		public long JournalID { get; set; }

		[DataMember]
		public bool AccrualBasis { get; set; }

		[DataMember]
		public DateTime PeriodStart { get; set; }

		[DataMember]
		public DateTime PeriodEnd { get; set; }

		/// <summary>
		/// Nullable Range&lt;DateTime&gt;, which requires Range to be a struct; null leaves the
		/// billing period unset, while PeriodStart and PeriodEnd always hold values.
		/// </summary>
		[DataMember]
		public Range<DateTime>? BillingPeriod { get; set; }

		[DataMember]
		public List<string> TaxCodeNames { get; set; }
	}
}
