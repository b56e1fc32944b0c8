/*
 * Describes chart content for a dashboard. It holds an annotation, a primary and a secondary list
 * of keyed, named decimal points, and a creation timestamp.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
  [DataContract] public class DashboardChartData : IDashboardData
  {
    /// <summary>
    /// Only Series starts as an empty list. Series2 is left null until a caller assigns it, so
    /// readers must check it.
    /// </summary>
    public DashboardChartData()
      : base() { 
        Series = new List<DashboardChartDataPoint>(); 
          UpdatedOn = DateTime.Now;
      }
    [DataMember] public string Annotation { get; set; }
    [DataMember] public IList<DashboardChartDataPoint> Series { get; set; }
    [DataMember] public IList<DashboardChartDataPoint> Series2 { get; set; }
    [DataMember] public DateTime UpdatedOn { get; set; }
  }
  [DataContract] public class DashboardChartDataPoint
  { 
    [DataMember] public int Key { get; set; }
    [DataMember] public string Name { get; set; }
    [DataMember] public decimal Value { get; set; }
  }
}
