/*
 * Holds one contact detail for an entity: a ContactType string, a Value string and an IsPrimary
 * flag, plus audit fields. The Entity navigation property is not a [DataMember], so only EntityID
 * survives data contract serialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class Contact : EntityBase{

		public Contact()
        {
            Initialise();
		}

		#region OnDeserializing

		/// <summary>
		/// Repeats the constructor's Initialise call, since deserialization does not run
		/// constructors.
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
		#region ContactID

		[DataMember]
		public long ContactID {
			get; set;
		}
		#endregion
		#region EntityID

		[DataMember]
		public long EntityID {
			get; set;
		}
		#endregion
		#region ContactType

		/// <summary>
		/// ContactType is a string rather than a numeric code, and this class does not limit its
		/// values.
		/// </summary>
		[DataMember]
		public string ContactType {
			get; set;
		}
		#endregion
		#region Value

		[DataMember]
		public string Value {
			get; set;
		}
		#endregion
		#region IsPrimary

		/// <summary>
		/// Nothing in this class stops several contacts of one entity from all having IsPrimary set
		/// to true.
		/// </summary>
		[DataMember]
		public bool IsPrimary {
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

		public virtual Entity Entity {
			get; set;
		}

		#endregion

	}

}
