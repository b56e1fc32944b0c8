/*
 * Holds the figures for a dashboard billing snapshot. Billed and collected amounts each come as
 * actual and budget, for this month and for last month. Outstanding items are given as a count and
 * an amount for the same two months. The class implements IDashboardData and records when it was
 * created.
 */
using System;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
  [DataContract] public class DashboardBillingSnapshotData : IDashboardData
  {
    /// <summary>
    /// UpdatedOn takes local time from DateTime.Now. A copy read back by DataContractSerializer
    /// skips this constructor and keeps the serialized value.
    /// </summary>
    public DashboardBillingSnapshotData() => UpdatedOn = DateTime.Now;

    [DataMember] public decimal BilledThisMonthActual { get; set; }
    [DataMember] public decimal BilledThisMonthBudget { get; set; }
    [DataMember] public decimal BilledLastMonthActual { get; set; }
    [DataMember] public decimal BilledLastMonthBudget { get; set; }
    [DataMember] public decimal CollectedThisMonthActual { get; set; }
    [DataMember] public decimal CollectedThisMonthBudget { get; set; }
    [DataMember] public decimal CollectedLastMonthActual { get; set; }
    [DataMember] public decimal CollectedLastMonthBudget { get; set; }
    [DataMember] public int OutstandingThisMonthCount { get; set; }
    [DataMember] public decimal OutstandingThisMonthAmount { get; set; }
    [DataMember] public int OutstandingLastMonthCount { get; set; }
    [DataMember] public decimal OutstandingLastMonthAmount { get; set; }
    [DataMember] public DateTime UpdatedOn { get; set; }
  }
}
