/*
 * Data contract for a link record that ties an employee to a budget by EmployeeID and BudgetID,
 * with a short BudgetType, audit fields and a Guid. Initialise is empty, so every member stays at
 * its default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{

	[DataContract]
	public class EmployeeBudget : EntityBase
	{
		public EmployeeBudget()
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
		public long EmployeeBudgetID { get; set; }


		[DataMember]
		public long BudgetID { get; set; }


		[DataMember]
		public short BudgetType { get; set; }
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
		public long EmployeeID { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }
		/// <summary>
		/// The BudgetID key pairs with a navigation typed AccountBudget; neither this nor Employee
		/// is a DataMember, so only the IDs are serialized.
		/// </summary>
		public virtual AccountBudget AccountBudget { get; set; }
		public virtual Employee Employee { get; set; }
	}
}
