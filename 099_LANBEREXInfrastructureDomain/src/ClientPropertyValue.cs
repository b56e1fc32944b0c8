/*
 * Stores one property's value for one client, keyed by ClientID and PropertyID, with the value
 * held in a SqlVariant and audit fields alongside. Initialise is the only code that gives
 * PropertyValue a starting instance, and it runs both from the constructor and before
 * deserialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class ClientPropertyValue : EntityBase{

		public ClientPropertyValue()
        {
            Initialise();
		}

		#region OnDeserializing

		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		/// <summary>
		/// Because this also runs before deserialization, a payload that omits PropertyValue leaves
		/// the empty SqlVariant created here in place instead of null.
		/// </summary>
		private void Initialise()
        {
            PropertyValue = new SqlVariant();
		}

		#region POCO Support
		#region ClientPropertyValueID

		[DataMember]
		public long ClientPropertyValueID {
			get; set;
		}
		#endregion
		#region ClientID

		[DataMember]
		public long ClientID {
			get; set;
		}
		#endregion
		#region PropertyID

		[DataMember]
		public long PropertyID {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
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
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion
		#region PropertyValue

		[DataMember]
		public SqlVariant PropertyValue {
			get; set;
		}
		#endregion

		/// <summary>
		/// Neither navigation property is a [DataMember], so after deserialization both are null
		/// while ClientID and PropertyID are filled.
		/// </summary>
		public virtual Client Client {
			get; set;
		}

		public virtual Property Property {
			get; set;
		}

		#endregion

	}

}
