using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Configuration class for a business division
	/// </summary>
	[DataContract]
	public class BusinessDivisionConfig : BaseConfig 
	{
		/// <summary>
		/// Division ID
		/// </summary>
		[DataMember]
		public long DivisionID { get; set; }
		/// <summary>
		/// The division's legal entity.
		/// </summary>
		[DataMember]
		public Entity FirmEntity { get; set; }
		/// <summary>
		/// Stores the division entity used for matter title information
		/// </summary>
		[DataMember]
		public EntityAggregate DivisionEntity { get; set; }

		/// <summary>
		/// The name of the sequence from which matter numbers are generated
		/// </summary>
		[DataMember]
		public string MatterNumberSequenceName { get; set; }

		/// <summary>
		/// The name of the letterhead variation for this division
		/// </summary>
		[DataMember]
		public string LetterheadVariationID { get; set; }

        /// <summary>
		/// The sequence name under which Safe Custody packet numbers are issued
		/// </summary>
		[DataMember]
        [Obsolete("This is now sequence specific, not division specific")]
        public string SafeCustodyPacketSequenceName { get; set; }

        /// <summary>
        /// The sequence name under which Safe Custody documents are issued
        /// </summary>
		[DataMember]
        [Obsolete("This is now sequence specific, not division specific")]
        public string SafeCustodyDocumentSequenceName { get; set; }

        /// <summary>
        /// The sequence name under which Safe Custody Transit Document numbers are issued
        /// </summary>
		[DataMember]
        [Obsolete("This is now sequence specific, not division specific")]
        public string SafeCustodyTransitDocumentSequenceName { get; set; }
	}
}
