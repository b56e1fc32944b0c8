using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// PI Fees Analysis Report Data
    /// </summary>
    [DataContract]
    public class PIFeesAnalysisReportData
    {
        /// <summary>
        /// Date range
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        /// Division name
        /// </summary>
        [DataMember]
        public string DivisionName { get; set; }

        /// <summary>
        /// Journal name
        /// </summary>
        [DataMember]
        public string JournalName { get; set; }

        /// <summary>
        /// Report rows
        /// </summary>
        [DataMember]
        public List<PIFeesAnalysisReportDataRow> Rows { get; set; }

        /// <summary>
        /// Details rows
        /// </summary>
        [DataMember]
        public List<PIFeesAnalysisReportDataDetailsRow> DetailsRows { get; set; }
    }

    /// <summary>
    /// Report row
    /// </summary>
    [DataContract]
    public class PIFeesAnalysisReportDataRow
    {
        /// <summary>
        /// Matter category
        /// </summary>
        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// Number of clients
        /// </summary>
        [DataMember]
        public int NumOfClients { get; set; }

        /// <summary>
        /// Number of invoices
        /// </summary>
        [DataMember]
        public decimal NumOfInvoices { get; set; }

        /// <summary>
        /// Number of matters
        /// </summary>
        [DataMember]
        public int NumOfMatters { get; set; }

        /// <summary>
        /// Percentage of matters
        /// </summary>
        [DataMember]
        public decimal PercentageOfMatters { get; set; }

        /// <summary>
        /// Fees
        /// </summary>
        [DataMember]
        public decimal Fees { get; set; }

        /// <summary>
        /// Tax on fees
        /// </summary>
        [DataMember]
        public decimal FeesTax { get; set; }

        /// <summary>
        /// Total amount
        /// </summary>
        [DataMember]
        public decimal Total { get; set; }

        /// <summary>
        /// Average gross fee per matter
        /// </summary>
        [DataMember]
        public decimal AverageGrossFee { get; set; }

        /// <summary>
        /// Highest gross fee value on a matter
        /// </summary>
        [DataMember]
        public decimal HighestGrossFee { get; set; }

        /// <summary>
        /// Percentage of total gross fees received
        /// </summary>
        [DataMember]
        public decimal PercentageOfFees { get; set; }
    }

    /// <summary>
    /// Report row
    /// </summary>
    [DataContract]
    public class PIFeesAnalysisReportDataDetailsRow
    {
        /// <summary>
        /// Matter category
        /// </summary>
        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// Matter name
        /// </summary>
        [DataMember]
        public string MatterName { get; set; }

        /// <summary>
        /// Matter number
        /// </summary>
        [DataMember]
        public string MatterNumber { get; set; }

        /// <summary>
        /// Client name
        /// </summary>
        [DataMember]
        public string ClientName { get; set; }

        /// <summary>
        /// Invoice number
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Invoice date
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Fees
        /// </summary>
        [DataMember]
        public decimal Fees { get; set; }        
        
        /// <summary>
        /// Tax
        /// </summary>
        [DataMember]
        public decimal Tax { get; set; }
    }
}
