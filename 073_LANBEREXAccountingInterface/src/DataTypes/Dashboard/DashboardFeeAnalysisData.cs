/*
 * Carries fee-analysis results for the dashboard. It holds a financial-year start, a creation
 * timestamp and a list of per-person rows. Each row gives WIP, billing and collection figures
 * beside their budgets, plus write-offs, for a fee earner, department and month.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
  [DataContract] public class DashboardFeeAnalysisData : IDashboardData
  {
    public DashboardFeeAnalysisData() { 
      this.UpdatedOn = DateTime.Now;
    }
    [DataMember] public DateTime UpdatedOn { get; set; }
    [DataMember] public DateTime FinancialYearStart { get; set; }
    /// <summary>
    /// Chargeable, Billed and Collected have no DataMember attribute. The data contract serializer
    /// therefore skips them, and they live only in the process that builds this object. None of the
    /// three is initialised here, so each is null until assigned.
    /// </summary>
    public IList<DashboardFeeAnalysisDataRow> Chargeable { get; set; }
    public IList<DashboardFeeAnalysisDataRow> Billed { get; set; }
    public IList<DashboardFeeAnalysisDataRow> Collected { get; set; }

    /// <summary>
    /// People starts as an empty list, so a new instance can take rows without a null check.
    /// </summary>
    [DataMember] public IList<DashboardFeeAnalysisPerson> People { get; set; } = new List<DashboardFeeAnalysisPerson>();

    /// <summary>
    /// A nested series type pairs a name with its rows, and Rows starts empty.
    /// </summary>
    [DataContract] public class DashboardFeeAnalysisSeries
    {
      [DataMember] public string Name { get; set; }
      [DataMember] public IList<DashboardFeeAnalysisDataRow> Rows { get; set; } = new List<DashboardFeeAnalysisDataRow>();
    }
  }
  [DataContract] public class DashboardFeeAnalysisPerson
  {
    [DataMember] public string FeeEarner { get; set; }
    [DataMember] public string Department { get; set; }
    [DataMember] public DateTime Month { get; set; }
    [DataMember] public decimal WIP { get; set; }
    [DataMember] public decimal WIPBudget { get; set; }
    [DataMember] public decimal Billing { get; set; }
    [DataMember] public decimal BillingBudget { get; set; }
    [DataMember] public decimal Collection { get; set; }
    [DataMember] public decimal CollectionBudget { get; set; }
    [DataMember] public decimal WriteOff { get; set; }
  }
}
