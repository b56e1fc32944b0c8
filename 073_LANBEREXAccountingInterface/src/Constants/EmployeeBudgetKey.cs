/*
 * Pairs an employee ID with a fee earner budget type; as a struct it compares by its two fields.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.Constants
{
	[DataContract]
	public struct EmployeeBudgetKey
	{
		[DataMember]
		public long EmployeeID;
		[DataMember]
		public FeeEarnerBudgetType BudgetType;

		public EmployeeBudgetKey(long employeeId, FeeEarnerBudgetType type)
		{
			EmployeeID = employeeId;
			BudgetType = type;
		}

		/// <summary>
		/// Employee 42 gives "E42 " followed by the budget type's name.
		/// </summary>
		public override string ToString()
		{
			return $"E{EmployeeID} {BudgetType}";
		}
	}
}
