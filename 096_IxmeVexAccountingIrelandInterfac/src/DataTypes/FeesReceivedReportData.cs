using LANBEREX.Accounting.Interface.Constants;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Fees Received report data
    /// </summary>
    [DataContract]
    public class FeesReceivedReportData
    {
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
        /// Fee earner name
        /// </summary>
        [DataMember]
        public string FeeEarnerName { get; set; }

        /// <summary>
        /// Department name
        /// </summary>
        [DataMember]
        public string DepartmentName { get; set; }

        /// <summary>
        /// Matter category
        /// </summary>
        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// Beginning of period
        /// </summary>
        [DataMember]
        public DateTime From { get; set; }

        /// <summary>
        /// End of period
        /// </summary>
        [DataMember]
        public DateTime To { get; set; }

        /// <summary>
        /// Employee names
        /// </summary>
        [DataMember]
        public Dictionary<long, string> EmployeeNames { get; set; }

        /// <summary>
        /// Lookup for department short names by department IDs
        /// </summary>
        [DataMember]
        public Dictionary<long, string> DepartmentMap { get; set; }

        /// <summary>
        /// Matter IDs and client IDs mapped to split details
        /// </summary>
        [DataMember]
        public Dictionary<long, Dictionary<long, decimal>> FeesSplits { get; set; }

        /// <summary>
        /// Matter IDs and client IDs mapped to split details
        /// </summary>
        [DataMember]
        public Dictionary<long, Dictionary<long, decimal>> CostRecoverySplits { get; set; }

        /// <summary>
        /// Report rows
        /// </summary>
        [DataMember]
        public List<FeesReceivedReportDataRow> Rows { get; set; }
    }

    /// <summary>
    /// Report row
    /// </summary>
    [DataContract]
    public class FeesReceivedReportDataRow
    {
        /// <summary>
        /// Worktype name
        /// </summary>
        [DataMember]
        public string WorkType { get; set; }

        /// <summary>
        /// Department name
        /// </summary>
        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// Client ID
        /// </summary>
        [DataMember]
        public long ClientID { get; set; }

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
        /// Invoice number
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }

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
        /// Client Display label
        /// </summary>
        [DataMember]
        public string ClientLabel { get; set; }

        /// <summary>
        /// Transaction date
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Amount received
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Tax amount
        /// </summary>
        [DataMember]
        public decimal Tax { get; set; }
        
        /// <summary>
        /// Invoice item type
        /// </summary>
        [DataMember]
        public InvoiceItemType ItemType { get; set; }

        /// <summary>
        /// Invoice allocation type
        /// </summary>
        [DataMember]
        public InvoiceAllocationType AllocationType { get; set; }

        /// <summary>
        /// Invoice ID
        /// </summary>
        [DataMember]
        public long InvoiceID { get; set; }

        /// <summary>
        /// Ledger entry ID
        /// </summary>
        [DataMember]
        public long LedgerEntryID { get; set; }

        /// <summary>
        /// Acting person ID
        /// </summary>
        [DataMember]
        public long? ActingPersonID { get; set; }
    }
}
