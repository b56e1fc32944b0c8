/*
 * Defines the serializable shapes of a disbursements report. A report object holds supplier credit
 * notes and an array of disbursement records, and each record holds its own item, payment and
 * journal-entry lists. Only members marked DataMember travel over the wire, so ItemTotalAmount is
 * computed where it is read and is never sent. DisbursementDataEx is the one type with logic: it
 * creates its three lists both on construction and before deserialization. A record read from a
 * message that omits any of those lists therefore gets an empty list rather than null.
 */
using System;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class DisbursementsReportDataEx
	{
		[DataMember]
		public List<SupplierCreditNotes> CreditNotes { get; set; }

		[DataMember]
		public DisbursementDataEx[] Purchases { get; set; }

		[DataMember]
		public string DivisionName { get; set; }

		[DataMember]
		public string SupplierName { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string ResponsiblePerson { get; set; }

		[DataMember]
		public string ActingPerson { get; set; }

		/// <summary>
		/// Both bounds are nullable, so a consumer must check for null instead of relying on a
		/// default date.
		/// </summary>
		[DataMember]
		public DateTime? PeriodStart { get; set; }

		[DataMember]
		public DateTime? PeriodEnd { get; set; }

		[DataMember]
		public string PaymentStatuses { get; set; }

		[DataMember]
		public string BillingStatuses { get; set; }

		[DataMember]
		public string DisbursementTypes { get; set; }

		[DataMember]
		public string CategoryAccounts { get; set; }

		[DataMember]
		public bool? ShowOnlyFullyRecovered { get; set; }

		[DataMember]
		public bool ShowMonthlyBreakdown { get; set; }
	}

	[DataContract]
	public class SupplierCreditNotes
	{
		[DataMember]
		public string NominalCode { get; set; }
		[DataMember]
		public decimal Amount { get; set; }
		[DataMember]
		public decimal Tax { get; set; }
		[DataMember]
		public DateTime InvoiceDate { get; set; }
		[DataMember]
		public string Narrative { get; set; }
		[DataMember]
		public string ReferenceNumber { get; set; }
		[DataMember]
		public string SupplierName { get; set; }
		[DataMember]
		public long SupplierID { get; set; }
		/// <summary>
		/// Nullable, so a credit note may carry no payment id; SupplierID is not nullable and reads
		/// as zero when absent from the message.
		/// </summary>
		[DataMember]
		public long? PaymentID { get; set; }
	}

	[DataContract]
	public class DisbursementDataEx
	{
		public DisbursementDataEx()
		{
			Initialize();
		}

		/// <summary>
		/// DataContractSerializer creates the object without running the constructor, so this
		/// callback is what gives a deserialized instance its lists; members present in the message
		/// then overwrite them.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext sc)
		{
			Initialize();
		}

		/// <summary>
		/// Replaces all three lists with new empty ones, so calling it on a populated instance
		/// would discard their contents.
		/// </summary>
		void Initialize()
		{
			Items = new List<DisbursementItemData>();
			Payments = new List<DisbursementPaymentDataEx>();
			JournalEntries = new List<ReportJournalEntryRowEx>();
		}

		[DataMember]
		public long DisbursementSetID { get; set; }

		[DataMember]
		public string TransactionReference { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public string Reference { get; set; }

		[DataMember]
		public DateTime? DueDate { get; set; }

		[DataMember]
		public DateTime OriginalDate { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string SupplierName { get; set; }

		[DataMember]
		public string EnteredBy { get; set; }

		/// <summary>
		/// The total amount without tax amounts
		/// </summary>
		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public decimal Tax { get; set; }

		[DataMember]
		public decimal BalanceDue { get; set; }

		/// <summary>
		/// Recomputed on every read and has no DataMember; sums Amount plus Tax over Items, e.g.
		/// items (100, 23) and (50, 0) give 173, and an empty list gives 0. Throws if Items has
		/// been set to null.
		/// </summary>
		public decimal ItemTotalAmount { get { return Items.Sum(di => di.Amount + di.Tax); } }

		[DataMember]
		public string PaymentStatus { get; set; }

		[DataMember]
		public List<DisbursementItemData> Items { get; set; }

		[DataMember]
		public List<DisbursementPaymentDataEx> Payments { get; set; }

		[DataMember]
		public List<ReportJournalEntryRowEx> JournalEntries { get; set; }

		[DataMember]
		public string SupplierRef { get; set; }
	}

	[DataContract]
	public class ReportJournalEntryRowEx
	{
		[DataMember]
		public string AccountCode { get; set; }
		[DataMember]
		public string AccountName { get; set; }
		[DataMember]
		public decimal Amount { get; set; }
		[DataMember]
		public string TaxCode { get; set; }
		[DataMember]
		public string TaxCodeName { get; set; }
		[DataMember]
		public decimal Tax { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string MatterNumber { get; set; }
	}

	[DataContract]
	public class DisbursementPaymentDataEx
	{
		[DataMember]
		public DateTime TransactionDate { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string ReferenceNumber { get; set; }

		[DataMember]
		public string SupplierReference { get; set; }

		[DataMember]
		public string PaymentSummary { get; set; }

		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public decimal Tax { get; set; }

		[DataMember]
		public string ClientNumber { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string NominalCode { get; set; }
	}
}
