/*
 * Holds one mapping record: a CustomerReference string linked to a numeric Identity, with a
 * MappingType code, an optional ExpectedAmount, a Memo and audit fields. Both the constructor and
 * deserialization call Initialise, which sets nothing, so every member starts at its type default.
 */
using System;
using System.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class BPAYMapping : EntityBase{

		public BPAYMapping()
        {
            Initialise();
		}

		#region OnDeserializing

		/// <summary>
		/// DataContractSerializer creates the object without running a constructor, so this hook
		/// repeats the Initialise call before member values are read in.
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
		#region BPAYMappingID

		[DataMember]
		public long BPAYMappingID {
			get; set;
		}
		#endregion
		#region CustomerReference

		[DataMember]
		public string CustomerReference {
			get; set;
		}
		#endregion
		#region Identity

		[DataMember]
		public long Identity {
			get; set;
		}
		#endregion
		#region MappingType

		/// <summary>
		/// MappingType is a raw short with no enum or range check here, so any value from -32768 to
		/// 32767 is accepted.
		/// </summary>
		[DataMember]
		public short MappingType {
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
        #region Memo

		[DataMember]
		public string Memo {
			get; set;
		}

        /// <summary>
        /// Null means no expected amount was recorded, which is different from an expected amount
        /// of zero.
        /// </summary>
        [DataMember]
		public decimal? ExpectedAmount {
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
