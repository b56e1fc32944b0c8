/*
 * Data contract for a record that links one Entity to another under an association type, with a
 * description, audit fields and a Guid. Initialise is empty, so every member stays at its default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class EntityAssociation : EntityBase
	{
		public EntityAssociation()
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
		public long EntityAssociationID { get; set; }


		[DataMember]
		public long EntityID { get; set; }


		[DataMember]
		public long AssociateEntityID { get; set; }


		[DataMember]
		public long AssociationTypeID { get; set; }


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
		/// <summary>
		/// There are two references of the same Entity type, one for each side of the link; none of
		/// these three navigations is a DataMember, so only the ID fields are serialized.
		/// </summary>
		public virtual Entity AssociatedWith { get; set; }
		public virtual AssociationType AssociationType { get; set; }
		public virtual Entity Entity { get; set; }
	}
}
