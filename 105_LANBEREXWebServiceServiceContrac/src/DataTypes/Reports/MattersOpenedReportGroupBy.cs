namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
  using LANBEREX.Infrastructure.Interface;

  /// <summary>
  /// Values follow declaration order from 0, so the three-level grouping is the default; each label
  /// lists the levels from outermost to innermost.
  /// </summary>
  public enum MattersOpenedReportGroupBy
  {
		/// <summary>
		/// Group by Department, then by Client Label, then by Matter Category.
		/// </summary>
		[EnumInfo("Division, then by Client Label, then by Matter Category")]
		DivisionThenByClientLabelThenByMatterCategory,

		/// <summary>
		/// Group by Department, then by Matter Category.
		/// </summary>
		[EnumInfo("Division, then by Matter Category")]
		DivisionThenByMatterCategory,

		/// <summary>
		/// Group by Matter Category.
		/// </summary>
		[EnumInfo("Matter Category")]
		MatterCategory
  }
}
