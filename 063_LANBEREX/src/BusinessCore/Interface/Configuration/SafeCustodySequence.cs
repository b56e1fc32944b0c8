using System;
using System.Runtime.Serialization;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Number Sequences returned from configuration
	/// </summary>
	[DataContract]
	public class SafeCustodySequence
	{
		/// <summary>
		/// Sequence identifier
		/// </summary>
		[DataMember]
		public Guid ID { get; set; }
		/// <summary>
		/// Number sequence name
		/// </summary>
		[DataMember]
		public string Name { get; set; }
		/// <summary>
		/// A safe custody sequence name for packets
		/// </summary>
		public string PacketSequenceName => $"{NumberTypes.SafeCustodyPacketNumber}/{ID}";

		/// <summary>
		/// A safe custody sequence name for documents
		/// </summary>
		public string DocumentSequenceName => $"{NumberTypes.SafeCustodyNumber}/{ID}";

		/// <summary>
		/// A safe custody sequence name for transit money
		/// </summary>
		public string TransitMoneySequenceName => $"{NumberTypes.TransitMoneyNumber}/{ID}";

		/// <summary>
		/// Packet Sequence
		/// </summary>
		public NumberSequence PacketSequence { get; set; }
		/// <summary>
		/// Document Sequence
		/// </summary>
		public NumberSequence DocumentSequence { get; set; }
		/// <summary>
		/// Transit Money Sequence
		/// </summary>
		public NumberSequence TransitMoneySequence { get; set; }
	}
}
