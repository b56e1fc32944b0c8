/*
 * Declares empty EnumInfo subclasses for top-clients report grouping and sorting.
 */
using LANBEREX.Infrastructure.Interface;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  public class TopClientsReportGroupingInfo : EnumInfo
  {
  }
  public class ToClientsReportSortingInfo : EnumInfo
  {
  }
}
