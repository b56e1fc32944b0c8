/*
 * Holds a top-clients report. The header echoes the filters as display text: division, people,
 * selected count, billed period, and grouping and sorting labels. Each row holds one matter with
 * its client, people and fee figures.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class TopClientsReportData
  { 
    [DataMember] public string DivisionName { get; set; }
    [DataMember] public string ResponsiblePerson { get; set; }
    [DataMember] public string ActingPerson { get; set; }
    [DataMember] public string ClientPartner { get; set; }
    [DataMember] public int? SelectedCount { get; set; }
    [DataMember] public DateTime BilledPeriodStart { get; set; }
    [DataMember] public DateTime BilledPeriodEnd { get; set; }
    /// <summary>
    /// GroupBy and SortBy are plain strings here, unlike the typed Grouping and Sorting on the
    /// criteria, so they carry labels rather than values to switch on.
    /// </summary>
    [DataMember] public string GroupBy { get; set; }
    [DataMember] public string SortBy { get; set; }
    [DataMember] public IList<TopClientsReportDataRow> DataRows { get; set; }
  }
  [DataContract] public class TopClientsReportDataRow
  { 
    [DataMember] public long MatterID { get; set; }
    [DataMember] public string MatterNumber { get; set; }
    [DataMember] public string MatterTitle { get; set; }
    [DataMember] public long ClientID { get; set; }
    [DataMember] public string ClientName { get; set; }
    [DataMember] public string ResponsiblePerson { get; set; }
    [DataMember] public string ActingPerson { get; set; }
    [DataMember] public decimal FeesBilled { get; set; }
    [DataMember] public decimal ChargeableValue { get; set; }
    [DataMember] public decimal BillableValue { get; set; }
    [DataMember] public decimal FeesCollected { get; set; }
    [DataMember] public decimal DebtorOutstanding { get; set; }
  }
}
