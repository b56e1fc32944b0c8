/*
 * Holds one lodgement record as a data-contract entity. Scalar columns, including the IDs of
 * related rows, are marked for serialization. The related objects those IDs point to, and the set
 * of unallocated entries, are plain virtual properties left out of the contract. Both construction
 * paths run Initialise, so the unallocated-entry set is never null on a new or a deserialized
 * instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class Lodgement: EntityBase
	{
		public Lodgement()
		{
			Initialise();
		}

		/// <summary>
		/// DataContractSerializer builds instances without running the constructor. This hook runs
		/// before members are read, and it is what gives a deserialized lodgement its collection.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		private void Initialise()
		{
			// UnallocatedEntries has no DataMember attribute, so after deserialization a lodgement
			// keeps this empty set rather than any entries the sender held.
			UnallocatedEntries = new ObservableSet<UnallocatedEntry>();
		}

		[DataMember]
		public long LodgementID { get; set; }

		[DataMember]
		public long? InvoiceID { get; set; }

		[DataMember]
		public long? MatterID { get; set; }

		[DataMember]
		public DateTime ReceivedOn { get; set; }

		[DataMember]
		public long? ReceivedByEmployeeID { get; set; }

		[DataMember]
		public Guid? AssigneeID { get; set; }

		[DataMember]
		public DateTime? LodgedOn { get; set; }

		[DataMember]
		public DateTime? ProcessedOn { get; set; }

		[DataMember]
		public short Type { get; set; }

		[DataMember]
		public string AllocationMemo { get; set; }

		[DataMember]
		public short State { get; set; }

		[DataMember]
		public short? PreviousState { get; set; }

		[DataMember]
		public long? AccountID { get; set; }

		[DataMember]
		public long? JournalID { get; set; }

		[DataMember]
		public string Reason { get; set; }

		[DataMember]
		public string Memo { get; set; }

		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public long? TransactionID { get; set; }

		[DataMember]
		public string OtherEntityName { get; set; }

		[DataMember]
		public string OtherEntityAddress { get; set; }

		[DataMember]
		public long? OtherEntityID { get; set; }

		[DataMember]
		public bool IsProtected { get; set; }

		[DataMember]
		public long? LodgedByEmployeeID { get; set; }

		/// <summary>
		/// Unlike the other related IDs, PaymentID is not nullable, so a lodgement read without one
		/// carries 0 instead of null.
		/// </summary>
		[DataMember]
		public long PaymentID { get; set; }

		[DataMember]
		public long? ProcessedByEmployeeID { get; set; }

		[DataMember]
		public byte[] Timestamp { get; set; }

		[DataMember]
		public DateTime CreatedOn { get; set; }

		[DataMember]
		public string CreatedBy { get; set; }

		[DataMember]
		public DateTime LastUpdatedOn { get; set; }

		[DataMember]
		public string LastUpdatedBy { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }

		[DataMember]
		public string StorageID { get; set; }

		/// <summary>
		/// None of the navigation properties below is a data member, so only the matching ID fields
		/// cross a serialization boundary.
		/// </summary>
		public virtual Entity OtherEntity { get; set; }

		public virtual Employee ReceivedBy { get; set; }

		public virtual Employee LodgedBy { get; set; }

		public virtual Employee ProcessedBy { get; set; }

		public virtual Account Account { get; set; }

		public virtual Journal Journal { get; set; }

		public virtual Payment Payment { get; set; }

		public virtual Matter Matter { get; set; }

		public virtual Transaction Transaction { get; set; }

		public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries { get; set; }
	}
}
