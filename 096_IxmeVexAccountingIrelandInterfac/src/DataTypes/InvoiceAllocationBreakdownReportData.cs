using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Invoice allocation breakdown report data
    /// </summary>
    [DataContract]
    public class InvoiceAllocationBreakdownReportData
    {
        /// <summary>
        /// Matter number
        /// </summary>
        [DataMember]
        public string MatterNumber { get; set; }

        /// <summary>
        /// Matter description
        /// </summary>
        [DataMember]
        public string MatterDescription { get; set; }

        /// <summary>
        /// List of invoices
        /// </summary>
        [DataMember]
        public List<InvoiceAllocationBreakdownReportDataRow> Rows { get; set; }
    }

    /// <summary>
    /// Invoice data
    /// </summary>
    [DataContract]
    public class InvoiceAllocationBreakdownReportDataRow
    {
        /// <summary>
        /// Invoice number
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Invoice ID
        /// </summary>
        [DataMember]
        public long InvoiceID { get; set; }
        
        /// <summary>
        /// When the invoice was raised
        /// </summary>
        [DataMember]
        public System.DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Invoice status
        /// </summary>
        [DataMember]
        public string InvoiceStatus { get; set; }

        /// <summary>
        /// Fee Earner Breakdown of invoice item
        /// </summary>
    [DataMember]
    public List<InvoiceAllocationBreakdownFeeEarnerReportDataRow> FeeEarnerRows { get; set; }

    }

    /// <summary>
    /// Invoice fee earner amount data
    /// </summary>
    [DataContract]
    public class InvoiceAllocationBreakdownFeeEarnerReportDataRow
    {
        /// <summary>
        /// Amount
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        
        /// <summary>
        /// Discount
        /// </summary>
        [DataMember]
        public decimal Discount { get; set; }

        /// <summary>
        /// Amount After Discount
        /// </summary>
        [DataMember]
        public decimal AfterDiscount { get; set; }

        /// <summary>
        /// Fee Earner ID
        /// </summary>
        [DataMember]
        public long FeeEarnerID { get; set; }

        ///<Summary>
        /// Fee Earner Name
        /// </Summary> 
        [DataMember]
        public string FeeEarnerName { get; set; }
    }
}
