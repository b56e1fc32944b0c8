using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// One budget line per employee and budget type. A null Budget or LeaveDays means no value is
	/// held.
	/// </summary>
	[DataContract]
	public class RelevantBudget
	{
		[DataMember]
		public long EmployeeID { get; set; }

		[DataMember]
		public FeeEarnerBudgetType BudgetType { get; set; }

		[DataMember]
		public decimal? Budget { get; set; }

		/// <summary>
		/// The number of leave days an employee has in the current financial year.
		/// </summary>
		[DataMember]
		public double? LeaveDays { get; set; }

		/// <summary>
		/// For example employee 42, type Fees, budget 1000 gives "E42 Fees: 1000". A null budget
		/// leaves the part after the colon empty.
		/// </summary>
		public override string ToString()
		{
			return $"E{EmployeeID} {BudgetType}: {Budget}";
		}
	}
}
