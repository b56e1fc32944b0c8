/*
 * Data contract for a mapping row keyed by ID that pairs an optional int JalravelID with an
 * optional long EvlaLinID for a named EntityType. It also stores per-side timestamps, a
 * CloudTimestamp, an optional EvlaLinGuid, audit fields and a Guid.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class JalravelMap : EntityBase
	{
		public JalravelMap()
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
		public long ID { get; set; }


		[DataMember]
		public int? JalravelID { get; set; }


		[DataMember]
		public long? EvlaLinID { get; set; }


		[DataMember]
		public string EntityType { get; set; }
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


		/// <summary>
		/// The timestamp types differ: a long here, bytes for EvlaLinTimestamp and a nullable
		/// DateTime for CloudTimestamp, so comparing them needs a conversion.
		/// </summary>
		[DataMember]
		public long JalravelTimestamp { get; set; }


		[DataMember]
		public byte[] EvlaLinTimestamp { get; set; }


		[DataMember]
		public DateTime? CloudTimestamp { get; set; }


		[DataMember]
		public Guid? EvlaLinGuid { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }
	}
}
