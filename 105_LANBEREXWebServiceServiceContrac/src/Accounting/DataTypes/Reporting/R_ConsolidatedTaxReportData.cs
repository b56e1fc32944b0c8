/*
 * Defines the consolidated tax report result: the journal, reporting method and period, plus a
 * concrete list of entries. Each entry describes one transaction, with its tax code, supply and
 * acquisition amounts, and the tax collected or paid on them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class ConsolidatedTaxReportData
    {
        [DataMember] public List<ConsolidatedTaxReportDataRow> Entries { get; set; }
        [DataMember] public string JournalName { get; set; }
        [DataMember] public string ReportingMethod { get; set; }
        [DataMember] public DateTime PeriodStart { get; set; }
        [DataMember] public DateTime PeriodEnd { get; set; }
    }

    [DataContract]
    public class ConsolidatedTaxReportDataRow
    {
        [DataMember] public long TransactionID { get; set; }
        [DataMember] public DateTime TransactionDate { get; set; }
        [DataMember] public string ReferenceNumber { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// The tax code is a numeric value, and its name and display name travel beside it as text.
        /// </summary>
        [DataMember] public long TaxCode { get; set; }
        [DataMember] public string TaxCodeName { get; set; }
        [DataMember] public decimal SupplyAmount { get; set; }
        /// <summary>
        /// The tax amounts are nullable while the supply and acquisition amounts are not, so a row
        /// can carry an amount with no tax figure.
        /// </summary>
        [DataMember] public decimal? TaxCollected { get; set; }
        [DataMember] public decimal AcquisitionAmount { get; set; }
        [DataMember] public decimal? TaxPaid { get; set; }
        [DataMember] public string TaxCodeDisplayName { get; set; }
    } 
}
