namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
  /// <summary>
  /// Implicit values from 0; Employee, the first member, is the default.
  /// </summary>
  public enum EmployeeWIPReportGrouping
  {
		/// <summary>
		/// Group by Employee (Fee Earner) only.
		/// </summary>
		Employee,

		/// <summary>
		/// Group by Matter Category, then by Employee (Fee Earner).
		/// </summary>
		MatterCategory,

		/// <summary>
		/// Group by Client, then by Employee (Fee Earner).
		/// </summary>
		Client,
  }
}
