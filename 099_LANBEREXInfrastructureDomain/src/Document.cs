/*
 * Data contract describing a stored document: a document Guid, optional links to a matter and a
 * client, name, description, type, location and notes. It also has an optional number sequence
 * Guid, a deleted flag and audit fields. Initialise is empty, so the constructor and the
 * deserialization hook leave every member at its default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class Document : EntityBase
	{
		public Document()
		{
			Initialise();
		}


		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}


		private void Initialise()
		{

		}


		[DataMember]
		public long DocumentID { get; set; }


		[DataMember]
		public Guid DocumentGuid { get; set; }


		/// <summary>
		/// This ID is nullable, as is ClientID, so a document may belong to a matter, a client,
		/// both or neither.
		/// </summary>
		[DataMember]
		public long? MatterID { get; set; }


		[DataMember]
		public long? ClientID { get; set; }


		[DataMember]
		public string DocumentName { get; set; }


		[DataMember]
		public string Description { get; set; }


		[DataMember]
		public string DocumentType { get; set; }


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
		public string Location { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }


		[DataMember]
		public Guid? NumberSequenceID { get; set; }


		[DataMember]
		public string Notes { get; set; }
		public virtual Client Client { get; set; }
		public virtual Matter Matter { get; set; }
	}
}
