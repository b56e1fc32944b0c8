/*
 * Shapes the GST acquisition list in three levels: a header with the reporting basis and optional
 * period bounds, then transaction rows, then the ledger entries under each transaction. Each
 * ledger entry carries its supplier, account, tax code and tax. Every level is plain settable data
 * with empty constructors, so the lists start null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class GSTAcquisitionListData
	{
		[DataMember]
		public String ReportingBasis { get; set; }

		[DataMember]
		public DateTime? PeriodStart { get; set; }

		[DataMember]
		public DateTime? PeriodEnd { get; set; }

		[DataMember]
		public List<GSTAcquisitionListDataRow> Transactions { get; set; }

		public GSTAcquisitionListData()
		{
		}
	}

	[DataContract]
	public class GSTAcquisitionListDataRow
	{
		[DataMember]
		public Int64 TransactionID { get; set; }

		[DataMember]
		public DateTime TransactionDate { get; set; }

		[DataMember]
		public String Reference { get; set; }

		[DataMember]
		public String Description { get; set; }

		/// <summary>
		/// Stored as sent rather than summed from LedgerEntries, so nothing here keeps it equal to
		/// the total of the entries.
		/// </summary>
		[DataMember]
		public Decimal Amount { get; set; }

		[DataMember]
		public List<GSTAcquisitionListLedgerEntryRow> LedgerEntries { get; set; }

		public GSTAcquisitionListDataRow()
		{
		}
	}

	[DataContract]
	public class GSTAcquisitionListLedgerEntryRow
	{
		[DataMember]
		public String Description { get; set; }

		[DataMember]
		public Int64? SupplierID { get; set; }

		[DataMember]
		public String SupplierName { get; set; }

		[DataMember]
		public String SupplierRef { get; set; }

		[DataMember]
		public Int64 AccountID { get; set; }

		[DataMember]
		public String AccountCode { get; set; }

		[DataMember]
		public String AccountName { get; set; }

		[DataMember]
		public Decimal Amount { get; set; }

		[DataMember]
		public String TaxCode { get; set; }

		[DataMember]
		public String TaxCodeName { get; set; }

		/// <summary>
		/// Tax is held apart from Amount, so whether Amount includes it depends on whoever fills
		/// the row.
		/// </summary>
		[DataMember]
		public Decimal Tax { get; set; }

		public GSTAcquisitionListLedgerEntryRow()
		{
		}
	}
}
