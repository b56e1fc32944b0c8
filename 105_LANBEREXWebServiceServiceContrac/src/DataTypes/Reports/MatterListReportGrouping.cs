namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
  using LANBEREX.Infrastructure.Interface;

	/// <summary>
	/// Client is 0 and is the default; NoGrouping is last, so it is not the default.
	/// </summary>
	public enum MatterListReportGrouping
  {
    /// <summary>
    /// Group by Client.
    /// </summary>
    [EnumInfo("Client")]
    Client,

    /// <summary>
    /// Group by Department, then by Client.
    /// </summary>
    [EnumInfo("Division, then by Client")]
    DivisionThenByClient,

    /// <summary>
    /// No grouping.
    /// </summary>
    [EnumInfo("No Grouping")]
    NoGrouping
  }
}
