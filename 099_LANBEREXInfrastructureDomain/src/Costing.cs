/*
 * Holds a rate record that gives an HourlyCost for a JobTitle from an EffectiveFrom date, with
 * audit fields and no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class Costing : EntityBase{

		public Costing()
        {
            Initialise();
		}

		#region OnDeserializing

		/// <summary>
		/// Runs Initialise for deserialized instances, because the serializer skips the
		/// constructor.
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
		#region CostingID

		[DataMember]
		public long CostingID {
			get; set;
		}
		#endregion
		#region JobTitle

		/// <summary>
		/// JobTitle is plain text; no ID or navigation property links it to another record.
		/// </summary>
		[DataMember]
		public string JobTitle {
			get; set;
		}
		#endregion
		#region HourlyCost

		/// <summary>
		/// A decimal, so a new instance holds 0 until it is set.
		/// </summary>
		[DataMember]
		public decimal HourlyCost {
			get; set;
		}
		#endregion
		#region EffectiveFrom

		/// <summary>
		/// Only a start date is stored; the class holds no end date for the rate.
		/// </summary>
		[DataMember]
		public DateTime EffectiveFrom {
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

		#endregion

	}

}
