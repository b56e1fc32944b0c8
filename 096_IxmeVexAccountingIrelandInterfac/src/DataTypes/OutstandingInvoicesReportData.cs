using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Outstanding invoices report data
    /// </summary>
    [DataContract]
    public class OutstandingInvoicesReportData
    {
        /// <summary>
        /// validate from date
        /// </summary>
        [DataMember]
        public string From { get; set; }

        /// <summary>
        /// validate to date
        /// </summary>
        [DataMember]
        public string To { get; set; }

        /// <summary>
        /// Report rows
        /// </summary>
        [DataMember]
        public List<OutstandingInvoicesReportDataRow> Rows { get; set; }
    }

    /// <summary>
    /// Report row for OutstandingInvoices Report
    /// </summary>
    [DataContract]
    public class OutstandingInvoicesReportDataRow
    {
        /// <summary>
        /// Invoicedate
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Invoice ID
        /// </summary>
        [DataMember]
        public long InvoiceID { get; set; }

        /// <summary>
        /// Invoice number
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Fee Earner ID
        /// </summary>
        [DataMember]
        public long? FeeEarnerID { get; set; }

        /// <summary>
        /// Fee Earner name
        /// </summary>
        [DataMember]
        public string FeeEarner { get; set; }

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
        /// Fees
        /// </summary>
        [DataMember]
        public decimal Fees { get; set; }

        /// <summary>
        /// Disbursements
        /// </summary>
        [DataMember]
        public decimal Disbursements { get; set; }

        /// <summary>
        /// Anticipated Disbursements
        /// </summary>
        [DataMember]
        public decimal AnticipatedDisbursements { get; set; }

        /// <summary>
        /// CostRecovery
        /// </summary>
        [DataMember]
        public decimal CostRecovery { get; set; }

        /// <summary>
        /// VAT
        /// </summary>
        [DataMember]
        public decimal VAT { get; set; }

        /// <summary>
        /// Total amount
        /// </summary>
        [DataMember]
        public decimal InvoiceTotal { get; set; }

        /// <summary>
        /// Outstanding amount
        /// </summary>
        [DataMember]
        public decimal InvoiceBalance { get; set; }
    }
}
