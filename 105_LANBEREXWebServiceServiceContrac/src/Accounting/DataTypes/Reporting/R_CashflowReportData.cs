/*
 * Defines the cashflow report result: division and journal names, optional period bounds, and rows
 * split into starting, in-period and ending lists. Each row pairs a category value and category
 * name with an item name and an amount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class CashflowReportData
    {
        [DataMember] public string DivisionName { get; set; }
        [DataMember] public string JournalName { get; set; }
        /// <summary>
        /// Both period bounds are nullable and may be absent.
        /// </summary>
        [DataMember] public System.DateTime? PeriodStart { get; set; }
        [DataMember] public System.DateTime? PeriodEnd { get; set; }
        [DataMember] public IList<CashflowReportDataRow> StartingRows { get; set; }
        [DataMember] public IList<CashflowReportDataRow> PeriodRows { get; set; }
        [DataMember] public IList<CashflowReportDataRow> EndingRows { get; set; }
    }

    [DataContract]
    public class CashflowReportDataRow
    {
        [DataMember] public string CategoryName { get; set; }
        [DataMember] public CashflowItemCategory Category { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public decimal Amount { get; set; }
    }
}
