using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Criteria for budget retrieval. The dictionaries are keyed by employee ID.
	/// </summary>
	[DataContract]
	public class EmployeeBudgetCriteria
	{
		/// <summary>
		/// The time range to retrieve budgets for.
		/// </summary>
		[DataMember]
		public Range<DateTime> Period { get; set; }

		/// <summary>
		///     Also act as a list of employees e.g. employees paid after this date,
		///     hence should be exluded from the result
		/// </summary>
		[DataMember]
        public IDictionary<long, double> EmployeeWorkLeaveRatio { get; set; }

		/// <summary>
		/// The number of leave days an employee has in the current financial year.
		/// </summary>
		[DataMember]
        public IDictionary<long, double> FeeEarnerLeaveDays { get; set; }

		/// <summary>
		/// Budget types are sent as raw shorts rather than enum values, so they must match the
		/// FeeEarnerBudgetType numbers.
		/// </summary>
		[DataMember]
		public short[] BudgetTypes { get; set; }
	}
}
