/*
 * Selects the date period and the grouping for a fee-analysis dashboard request, sent as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
  [DataContract] public class DashboardFeeAnalysisCriteria
  {
    [DataMember] public Range<DateTime> Period { get; set; }
    [DataMember] public DashboardFeeAnalysisGrouping GroupBy { get; set; }
  }
}
