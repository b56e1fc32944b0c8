/*
 * Data contract for a packet record that groups PaperDocument items, with a packet number, name,
 * location, notes, optional matter and client IDs, an optional number sequence Guid, a deleted
 * flag and audit fields. Initialise creates the PaperDocuments set and runs from both the
 * constructor and the OnDeserializing hook.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class DocumentPacket : EntityBase
	{
		public DocumentPacket()
		{
			Initialise();
		}


		/// <summary>
		/// This hook runs before members are read, because DataContractSerializer skips
		/// constructors; without it, a packet whose payload omits PaperDocuments would keep a null
		/// set.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}


		private void Initialise()
		{
			PaperDocuments = new ObservableSet<PaperDocument>();
		}


		[DataMember]
		public long PacketID { get; set; }


		[DataMember]
		public string PacketNumber { get; set; }


		[DataMember]
		public long? MatterID { get; set; }


		[DataMember]
		public long? ClientID { get; set; }


		[DataMember]
		public bool IsDeleted { get; set; }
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
		public string PacketLocation { get; set; }


		[DataMember]
		public string PacketName { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }


		[DataMember]
		public Guid? NumberSequenceID { get; set; }


		[DataMember]
		public string Notes { get; set; }
		public virtual Client Client { get; set; }
		public virtual Matter Matter { get; set; }
		[DataMember]
		public  virtual ObservableSet<PaperDocument> PaperDocuments { get; set; }
	}
}
