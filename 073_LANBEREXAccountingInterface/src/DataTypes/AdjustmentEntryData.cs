/*
 * Groups the unallocated entry, journal entry, transaction and payment of one adjustment into a
 * single data contract, so all four travel together in one call.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class AdjustmentEntryData
	{
		[DataMember]
		public UnallocatedEntry UnallocatedEntry { get; set; }

		[DataMember]
		public JournalEntry JournalEntry { get; set; }

		[DataMember]
		public Transaction Transaction { get; set; }

		[DataMember]
		public PaymentSimpleAggregate Payment { get; set; }
	}
}
