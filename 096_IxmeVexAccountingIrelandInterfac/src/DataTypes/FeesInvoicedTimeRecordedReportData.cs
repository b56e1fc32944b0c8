using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Fees invoiced and time recorded report data
    /// </summary>
    [DataContract]
    public class FeesInvoicedTimeRecordedReportData
    {
        /// <summary>
        /// Report rows
        /// </summary>
        [DataMember]
        public List<FeesInvoicedTimeRecordedReportDataRow> Rows { get; set; }
    }

    /// <summary>
    /// Report row
    /// </summary>
    [DataContract]
    public class FeesInvoicedTimeRecordedReportDataRow
    {
        /// <summary>
        /// Date of service
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Fee earner ID
        /// </summary>
        [DataMember]
        public long FeeEarnerID { get; set; }

        /// <summary>
        /// Fee earner name
        /// </summary>
        [DataMember]
        public string FeeEarnerName { get; set; }

        /// <summary>
        /// Invoice number
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Worktype name
        /// </summary>
        [DataMember]
        public string Worktype { get; set; }

        /// <summary>
        /// Client number
        /// </summary>
        [DataMember]
        public string ClientNumber { get; set; }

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
        /// Matter name
        /// </summary>
        [DataMember]
        public string MatterName { get; set; }

        /// <summary>
        /// Fees billed amount
        /// </summary>
        [DataMember]
        public decimal FeesBilled { get; set; }

        /// <summary>
        /// Time recorded amount
        /// </summary>
        [DataMember]
        public decimal TimeRecorded { get; set; }

        /// <summary>
        /// Over and Under recovery
        /// </summary>
        [DataMember]
        public decimal OverUnderRecovery { get; set; }

        /// <summary>
        /// Time written off
        /// </summary>
        [DataMember]
        public decimal? TimeWrittenOff { get; set; }

        /// <summary>
        /// Time cleared
        /// </summary>
        [DataMember]
        public decimal TimeCleared { get; set; }
    }
}
