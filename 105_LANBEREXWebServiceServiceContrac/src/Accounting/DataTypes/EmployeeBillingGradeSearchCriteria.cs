/*
 * Holds the search filters for employee billing grades: an optional employee, an optional as-at
 * date and a flag for deleted rows.
 */
using System;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	public class EmployeeBillingGradeSearchCriteria
	{
		public Int64? EmployeeID { get; set; }
		public Boolean IncludeDeleted { get; set; }
		public DateTime? EffectiveAsAt { get; set; }
	}
}
