/*
 * Data contract for a link record that joins an employee to a client under an association type,
 * all by long IDs, with audit fields and a Guid. Initialise is empty, so construction and
 * deserialization leave every member at its default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class EmployeeClient : EntityBase
	{
		public EmployeeClient()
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
		public long EmployeeClientID { get; set; }


		[DataMember]
		public long ClientID { get; set; }


		[DataMember]
		public long EmployeeID { get; set; }


		[DataMember]
		public long AssociationTypeID { get; set; }
		[DataMember]
		public byte[] Timestamp { get; set; }
		[DataMember]
		public DateTime CreatedOn { get; set; }
		[DataMember]
		public string CreatedBy { get; set; }
		[DataMember]
		public DateTime LastUpdatedOn { get; set; }
		[DataMember]
		public string LastUpdatedBy { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }
		/// <summary>
		/// These three references are not DataMembers, so a serialized record carries only
		/// ClientID, EmployeeID and AssociationTypeID.
		/// </summary>
		public virtual AssociationType AssociationType { get; set; }
		public virtual Client Client { get; set; }
		public virtual Employee Employee { get; set; }
	}
}
