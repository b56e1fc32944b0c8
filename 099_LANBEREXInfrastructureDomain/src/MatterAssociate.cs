/*
 * Links a matter to an entity under an optional association type, with a name and a description
 * for the link. The three IDs are serialized, but the referenced Matter, Entity and
 * AssociationType objects are not. Initialise is empty, so the constructor and the deserialization
 * hook leave every member at its default.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterAssociate : EntityBase
	{
		public MatterAssociate()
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
		public long MatterAssociateID { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		/// <summary>
		/// AssociationTypeID is nullable while MatterID and EntityID are not, so only the type may
		/// be absent. A missing MatterID or EntityID reads as 0.
		/// </summary>
		[DataMember]
		public long? AssociationTypeID { get; set; }

		[DataMember]
		public string AssociationName { get; set; }

		[DataMember]
		public long EntityID { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime CreatedOn { get; set; }

		[DataMember]
		public string CreatedBy { get; set; }

		[DataMember]
		public DateTime LastUpdatedOn { get; set; }

		[DataMember]
		public string LastUpdatedBy { get; set; }

		[DataMember]
		public byte[] Timestamp { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }

		public virtual AssociationType AssociationType { get; set; }

		public virtual Entity Entity { get; set; }

		public virtual Matter Matter { get; set; }
	}
}
