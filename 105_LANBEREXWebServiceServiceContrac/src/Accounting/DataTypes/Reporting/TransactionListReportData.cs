/*
 * Transaction list report output: the journal name, reporting method and period bounds, with one
 * row per transaction. Rows carry date, references, account, description, tax code (as both enum
 * and name), amount and an optional tax figure.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class TransactionListReportData
    {
        /// <summary>
        /// Leaves Entries null, so a sender must assign the list before it is read.
        /// </summary>
        public TransactionListReportData()
        {
        }

        [DataMember]
        public List<TransactionListReportDataRow> Entries { get; set; }

        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string ReportingMethod { get; set; }

        [DataMember]
        public DateTime PeriodStart { get; set; }

        [DataMember]
        public DateTime PeriodEnd { get; set; }
    }

    [DataContract]
    public class TransactionListReportDataRow
    {
        [DataMember]
        public long TransactionID { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string LedgerEntryReference { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The TaxCode enum and its display name TaxCodeName are sent together.
        /// </summary>
        [DataMember]
        public TaxCode TaxCode { get; set; }

        [DataMember]
        public string TaxCodeName { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Nullable, unlike Amount, so a row can carry no tax figure at all.
        /// </summary>
        [DataMember]
        public decimal? Tax { get; set; }
    }
}
