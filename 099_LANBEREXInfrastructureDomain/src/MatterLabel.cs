/*
 * Attaches a label to a matter by pairing LabelID with MatterID, plus audit fields and a UniqueID.
 * Only these scalar values are serialized; the Matter and Label navigation properties stay outside
 * the data contract. Initialise is empty, so neither the constructor nor deserialization sets
 * anything.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterLabel : EntityBase
	{
		public MatterLabel()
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
		public long MatterLabelID { get; set; }

		[DataMember]
		public long LabelID { get; set; }

		[DataMember]
		public long MatterID { get; set; }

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

		public virtual Matter Matter { get; set; }

		public virtual Label Label { get; set; }
	}
}
