/*
 * Lists the groupings a WIP report can use; each member names one level or a chain of levels,
 * outermost first, and its EnumInfo text spells that chain in words.
 */
namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {

  using LANBEREX.Infrastructure.Interface;

  /// <summary>
  /// No values are assigned, so members number from zero in order; inserting or moving one
  /// renumbers every member after it.
  /// </summary>
  public enum WIPReportGrouping {
    [EnumInfo("Matter")]
    Matter,
    [EnumInfo("Matter, then by Fee Earner")]
    MatterThenByFeeEarner,
    [EnumInfo("Billing Contact, then by Client")]
    BillingContactThenByClient,
    [EnumInfo("Billing Contact, then by Client, then by Matter")]
    BillingContactThenByClientThenByMatter,
    [EnumInfo("Client, then by Matter")]
    ClientThenByMatter,
    [EnumInfo("Client, then by Matter, then by Fee Earner")]
    ClientThenByMatterThenByFeeEarner,
    [EnumInfo("Acting Person, then by Client")]
    ActingPersonThenByClient,
    [EnumInfo("Acting Person, then by Matter")]
    ActingPersonThenByMatter,
    [EnumInfo("Responsible Person, then by Client")]
    ResponsiblePersonThenByClient,
    [EnumInfo("Responsible Person, then by Matter")]
    ResponsiblePersonThenByMatter,
    [EnumInfo("Department, then by Fee Earner")]
    DepartmentThenByFeeEarner,
    [EnumInfo("Fee Earner, then by Client")]
    FeeEarnerThenByClient,
    [EnumInfo("Fee Earner, then by Matter")]
    FeeEarnerThenByMatter,
  }

}
