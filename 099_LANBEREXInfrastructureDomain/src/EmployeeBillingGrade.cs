/*
 * Data contract for a record that assigns a BillingGrade to an Employee from an EffectiveFrom
 * date, with a deleted flag, audit fields and a Guid.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
	/// <summary>
	/// Represents a cost per unit based on the employee the person undertaking the work
	/// </summary>



	[DataContract]
	public class EmployeeBillingGrade : EntityBase
	{
		public EmployeeBillingGrade()
		{
			Initialise();
		}


		/// <summary>
		/// This constructor keeps the given employee in the private inner field only; it neither
		/// calls Initialise nor sets EmployeeID or the Employee property.
		/// </summary>
		public EmployeeBillingGrade(Employee inner)
		{
			this.inner = inner;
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
		public long EmployeeBillingGradeID { get; set; }


		[DataMember]
		public long BillingGradeID { get; set; }


		[DataMember]
		public long EmployeeID { get; set; }


		[DataMember]
		public DateTime EffectiveFrom { get; set; }


		[DataMember]
		public bool IsDeleted { get; set; }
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

		/// <summary>
		/// This field is not a DataMember and is separate from the Employee property, so it is lost
		/// on serialization and a deserialized grade always has it null.
		/// </summary>
		private Employee inner;

		[DataMember]
		public Guid UniqueID { get; set; }
		public virtual BillingGrade BillingGrade { get; set; }
		public virtual Employee Employee { get; set; }
	}
}
