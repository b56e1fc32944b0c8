/*
 * Data contract linking an account number, reference number and check digit to a subject, given by
 * SubjectID plus a numeric SubjectType, along with audit fields and a Guid. Both the constructor
 * and the OnDeserializing hook call Initialise, which is empty, so every member starts at its
 * default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class DEFTMapping : EntityBase
	{
		public DEFTMapping()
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
		public long DEFTMappingID { get; set; }


		[DataMember]
		public string AccountNumber { get; set; }
		[DataMember]
		public string ReferenceNumber { get; set; }


		[DataMember]
		public short CheckDigit { get; set; }


		[DataMember]
		public long SubjectID { get; set; }


		[DataMember]
		public short SubjectType { get; set; }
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
	}
}
