/*
 * Shapes the GST supply list. A header with the journal name, reporting method and required period
 * bounds holds transaction rows, each transaction holds one row per client matter, and each of
 * those holds its journal entry lines. The client matter row stores fees, disbursements, discounts
 * and others, each split into taxable, tax and tax-free parts, and derives its totals from them on
 * demand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class GSTSupplyListData
	{
		/// <summary>
		/// client and Matter grouped by transaction
		/// </summary>
		[DataMember]
		public List<GSTSupplyListDataRow> Transactions { get; set; }

		[DataMember]
		public String JournalName { get; set; }

		[DataMember]
		public String ReportingMethod { get; set; }

		[DataMember]
		public DateTime PeriodStart { get; set; }

		[DataMember]
		public DateTime PeriodEnd { get; set; }

		public GSTSupplyListData()
		{
		}
	}

	[DataContract]
	public class GSTSupplyListDataRow
	{
		[DataMember]
		public Int64 TransactionID { get; set; }

		[DataMember]
		public DateTime TransactionDate { get; set; }

		[DataMember]
		public String ReferenceNumber { get; set; }

		[DataMember]
		public String Description { get; set; }

		[DataMember]
		public List<GSTSupplyListLedgerEntryRow> LedgerEntries { get; set; }

		public GSTSupplyListDataRow()
		{
		}
	}

	/// <summary>
	/// Each row corresponds to one client matter from a single transaction
	/// </summary>
	[DataContract]
	public class GSTSupplyListLedgerEntryRow
	{
		[DataMember]
		public Int64 ClientID { get; set; }

		[DataMember]
		public String ClientName { get; set; }

		[DataMember]
		public String MatterNumber { get; set; }

		[DataMember]
		public String MatterTitle { get; set; }

		[DataMember]
		public String InvoiceNumber { get; set; }

		[DataMember]
		public String Description { get; set; }

		/// <summary>
		/// Per-account lines with their own amount and tax; nothing here ties their sum to the
		/// component fields below.
		/// </summary>
		[DataMember]
		public List<ReportJournalEntryRow> JournalEntries { get; set; }

		/// <summary>
		/// Sums the eight taxable and tax-free parts but none of the four tax parts, so it always
		/// equals Taxable plus TaxFree. For example, FeesTaxable 100, FeesTax 10 and FeesTaxFree 20
		/// with all else zero give Amount 120, Taxable 100, Tax 10 and TaxFree 20.
		/// </summary>
		public Decimal Amount
		{
			get
			{
				return this.FeesTaxable + this.FeesTaxFree +
					this.DisbursementsTaxable + this.DisbursementsTaxFree +
					this.OthersTaxable + this.OthersTaxFree + this.DiscountTaxable + this.DiscountTaxFree;
			}
		}

		/// <summary>
		/// Like the other three totals, it has no DataMember mark, so it is not part of the
		/// contract and is recomputed from the stored parts wherever this class is used.
		/// </summary>
		public Decimal Taxable
		{
			get
			{
				return this.FeesTaxable + this.DisbursementsTaxable + this.DiscountTaxable + this.OthersTaxable;
			}
		}

		public Decimal Tax
		{
			get
			{
				return this.FeesTax + this.DisbursementsTax + this.DiscountTax + this.OthersTax;
			}
		}

		public Decimal TaxFree
		{
			get
			{
				return this.FeesTaxFree + this.DisbursementsTaxFree + this.DiscountTaxFree + this.OthersTaxFree;
			}
		}

		/// <summary>
		/// Discount parts are added with the same sign as fees, so they lower the totals only when
		/// they are stored as negative values.
		/// </summary>
		[DataMember]
		public Decimal FeesTaxable { get; set; }

		[DataMember]
		public Decimal FeesTax { get; set; }

		[DataMember]
		public Decimal DisbursementsTaxable { get; set; }

		[DataMember]
		public Decimal DisbursementsTax { get; set; }

		[DataMember]
		public Decimal FeesTaxFree { get; set; }

		[DataMember]
		public Decimal DisbursementsTaxFree { get; set; }

		[DataMember]
		public Decimal DiscountTaxable { get; set; }

		[DataMember]
		public Decimal DiscountTax { get; set; }

		[DataMember]
		public Decimal DiscountTaxFree { get; set; }

		[DataMember]
		public Decimal OthersTaxable { get; set; }

		[DataMember]
		public Decimal OthersTax { get; set; }

		[DataMember]
		public Decimal OthersTaxFree { get; set; }

		public GSTSupplyListLedgerEntryRow()
		{
		}
	}


	[DataContract]
	public class ReportJournalEntryRow
	{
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

		[DataMember]
		public Decimal Tax { get; set; }

		[DataMember]
		public String Description { get; set; }

		public ReportJournalEntryRow()
		{
		}
	}
}
