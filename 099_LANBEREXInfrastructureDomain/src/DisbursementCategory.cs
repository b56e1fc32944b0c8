/*
 * Data contract for a category record with a name, code, type, description, system and deleted
 * flags, audit fields and a Guid, and it owns a set of Disbursements. Initialise creates that set
 * and runs both from the constructor and before deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class DisbursementCategory : EntityBase
	{
		public DisbursementCategory()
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
			Disbursements = new ObservableSet<Disbursement>();
		}


		[DataMember]
		public long DisbursementCategoryID { get; set; }


		[DataMember]
		public string DisbursementCategoryName { get; set; }


		[DataMember]
		public string DisbursementCategoryCode { get; set; }


		[DataMember]
		public string DisbursementCategoryType { get; set; }


		[DataMember]
		public bool IsSystem { get; set; }


		[DataMember]
		public string Description { get; set; }
        [DataMember]
		public  byte[] Timestamp { get;  set; }
		[DataMember]
		public  DateTime CreatedOn { get;  set; }
		[DataMember]
		public  string CreatedBy { get;  set; }
		[DataMember]
		public  DateTime LastUpdatedOn { get;  set; }
		[DataMember]
		public  string LastUpdatedBy { get;  set; }


		[DataMember]
		public bool IsDeleted { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }
		/// <summary>
		/// This set is not a DataMember, so serialization drops it, and a deserialized category
		/// holds the empty set made by Initialise rather than null.
		/// </summary>
		public virtual ObservableSet<Disbursement> Disbursements { get; set; }
	}
}
