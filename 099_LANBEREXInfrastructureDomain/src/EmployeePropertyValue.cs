/*
 * Data contract for a record holding one employee's value for one Property, stored as a
 * SqlVariant, with audit fields and a Guid.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{

	[DataContract]
	public class EmployeePropertyValue : EntityBase
	{
		public EmployeePropertyValue()
		{
			Initialise();
		}


		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}


		/// <summary>
		/// This gives PropertyValue a non-null SqlVariant both for new objects and before
		/// deserialization; a payload that carries PropertyValue then replaces it.
		/// </summary>
		private void Initialise()
		{
			this.PropertyValue = new SqlVariant();
		}


		[DataMember]
		public long EmployeePropertyID { get; set; }


		[DataMember]
		public long EmployeeID { get; set; }


		[DataMember]
		public long PropertyID { get; set; }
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


		[DataMember]
		public SqlVariant PropertyValue { get; set; }
		/// <summary>
		/// These references are not DataMembers, so only EmployeeID and PropertyID cross
		/// serialization.
		/// </summary>
		public virtual Employee Employee { get; set; }
		public virtual Property Property { get; set; }
	}
}
