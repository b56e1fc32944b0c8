/*
 * Data contract for a discount record with a code, description, percentage, deleted flag, audit
 * fields and a Guid. Initialise is empty, so the constructor and the deserialization hook leave
 * every member at its default.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{

	[DataContract]
	public class Discount : EntityBase
	{
		public Discount()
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
		public long DiscountID { get; set; }

		/// <summary>
		/// The Index attribute with IsUnique = true declares a unique index on this column, so a
		/// schema built from it allows each DiscountCode at most once.
		/// </summary>
		[DataMember]
		[Index(IsUnique = true)]
		public string DiscountCode { get; set; }


		[DataMember]
		public string DiscountDescription { get; set; }


		[DataMember]
		public decimal DiscountPercent { get; set; }


		[DataMember]
		public bool IsDeleted { get; set; }
		[DataMember]
		public byte[] Timestamp {
			get;
			set;
		}
		[DataMember]
		public DateTime CreatedOn {
			get;
			set;
		}
		[DataMember]
		public string CreatedBy {
			get;
			set;
		}
		[DataMember]
		public DateTime LastUpdatedOn {
			get;
			set;
		}
		[DataMember]
		public string LastUpdatedBy {
			get;
			set;
		}

		[DataMember]
		public Guid UniqueID { get; set; }
	}
}
