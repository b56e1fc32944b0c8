/*
 * Holds a link between a client and an entity, with an optional association type, a free-text
 * AssociationName and Description, and audit fields. Only the scalar members are [DataMember]s, so
 * data contract serialization drops the three navigation properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class ClientAssociate : EntityBase{

		public ClientAssociate()
        {
            Initialise();
		}

		#region OnDeserializing

		/// <summary>
		/// Repeats Initialise because the serializer does not run the constructor.
		/// </summary>
		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		private void Initialise()
        {
		}

		#region POCO Support
		#region ClientAssociateID

		[DataMember]
		public long ClientAssociateID {
			get; set;
		}
		#endregion
		#region ClientID

		[DataMember]
		public long ClientID {
			get; set;
		}
		#endregion
		#region AssociationTypeID

		/// <summary>
		/// Nullable, so an association can have no type; AssociationName is stored separately and
		/// is not derived from it.
		/// </summary>
		[DataMember]
		public long? AssociationTypeID {
			get; set;
		}
		#endregion
		#region AssociationName

		[DataMember]
		public string AssociationName {
			get; set;
		}
		#endregion
		#region EntityID

		[DataMember]
		public long EntityID {
			get; set;
		}
		#endregion
		#region Description

		[DataMember]
		public string Description {
			get; set;
		}
		#endregion
		#region CreatedOn

		[DataMember]
		public DateTime CreatedOn {
			get; set;
		}
		#endregion
		#region CreatedBy

		[DataMember]
		public string CreatedBy {
			get; set;
		}
		#endregion
		#region LastUpdatedOn

		[DataMember]
		public DateTime LastUpdatedOn {
			get; set;
		}
		#endregion
		#region LastUpdatedBy

		[DataMember]
		public string LastUpdatedBy {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
			get; set;
		}
		#endregion
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion

		/// <summary>
		/// AssociationType, Client and Entity are plain settable references, and nothing keeps them
		/// in step with AssociationTypeID, ClientID and EntityID.
		/// </summary>
		public virtual AssociationType AssociationType {
			get; set;
		}

		public virtual Client Client {
			get; set;
		}

		public virtual Entity Entity {
			get; set;
		}

		#endregion

	}

}
