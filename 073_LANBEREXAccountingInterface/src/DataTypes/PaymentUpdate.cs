/*
 * Serializable description of a payment transaction: division, journal and cash account IDs, date,
 * amount, the other party, the payment details, allocation targets and prepayment schedules.
 * PrepaymentSchedule, declared here too, has no data contract attributes, so the serializer
 * handles it by its default rules for plain types.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class PaymentUpdate
	{
		[DataMember]
		public long DivisionID { get; set; }
		[DataMember]
		public long JournalID { get; set; }
		[DataMember]
		public long CashAccountID { get; set; }
		[DataMember]
		public string ReferenceNumber { get; set; }
		[DataMember]
		public DateTime TransactionDate { get; set; }
		[DataMember]
		public decimal Amount { get; set; }
		[DataMember]
		public string OtherEntityName { get; set; }
		[DataMember]
		public string OtherEntityAddress { get; set; }
		[DataMember]
		public long? OtherEntityID { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string Memo { get; set; }
		/// <summary>
		/// Nullable, so an update can omit any unallocated entry.
		/// </summary>
		[DataMember]
		public long? UnallocatedEntryID { get; set; }
		[DataMember]
		public PaymentData PaymentInfo { get; set; }
        [DataMember]
        public AllocationTarget[] Allocations { get; set; }
		[DataMember]
		public string Attachments { get; set; }
		[DataMember]
		public Constants.BillingStatusType BillingStatus { get; set; }
		[DataMember]
		public List<PrepaymentSchedule> PrepaymentSchedule { get; set; }
    }

	/// <summary>
	/// Plain class with public settable properties; the Tax and AccountId fields sit beside the
	/// period dates and amount.
	/// </summary>
	public class PrepaymentSchedule
	{
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public decimal Amount { get; set; }
		public Decimal? Tax { get; set; }
		public String AllocatedTo { get; set; }
		public Int64 AccountId { get; set; }
		public Int64 TaxCode { get; set; }
		/// <summary>
		/// A schedule can hold a list of further schedules of its own type, so schedules can nest.
		/// </summary>
		public IList<PrepaymentSchedule> scheduleList { get; set; }
	}
}
