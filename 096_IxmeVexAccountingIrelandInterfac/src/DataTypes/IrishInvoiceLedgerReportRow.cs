using LANBEREX.Accounting.Interface.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Class holding invoice ledger data
    /// </summary>
    [DataContract]
    public class IrishInvoiceLedgerReportRow
    {
        /// <summary>
        /// Invoice ID
        /// </summary>
        [DataMember]
        public long InvoiceID { get; set; }

        /// <summary>
        /// Matter ID
        /// </summary>
        [DataMember]
        public long MatterID { get; set; }

        /// <summary>
        /// Matter Number
        /// </summary>
        [DataMember]
        public string MatterNumber { get; set; }

        /// <summary>
        /// Matter category
        /// </summary>
        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// Matter title
        /// </summary>
        [DataMember]
        public string MatterTitle { get; set; }

        /// <summary>
        /// Matter properties
        /// </summary>
        [DataMember]
        public IDictionary<string, string> MatterProperties { get; set; }

        /// <summary>
        /// Client ID
        /// </summary>
        [DataMember]
        public long ClientID { get; set; }

        /// <summary>
        /// Client name
        /// </summary>
        [DataMember]
        public string ClientName { get; set; }

        /// <summary>
        /// Responsible person ID
        /// </summary>
        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        /// <summary>
        /// Responsible person name
        /// </summary>
        [DataMember]
        public string ResponsiblePersonName { get; set; }

        /// <summary>
        /// Acting person ID
        /// </summary>
        [DataMember]
        public long? ActingPersonID { get; set; }

        /// <summary>
        /// Acting person name
        /// </summary>
        [DataMember]
        public string ActingPersonName { get; set; }

        /// <summary>
        /// Billing contact's name
        /// </summary>
        [DataMember]
        public string BillingContactName { get; set; }

        /// <summary>
        /// Transaction date
        /// </summary>
        [DataMember]
        public System.DateTime TransactionDate { get; set; }

        /// <summary>
        /// Transaction type
        /// </summary>
        [DataMember]
        public TransactionType TransactionType { get; set; }

        /// <summary>
        /// Transaction reference
        /// </summary>
        [DataMember]
        public string TransactionReference { get; set; }

        /// <summary>
        /// Invoice Date
        /// </summary>
        [DataMember]
        public System.DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Invoice number
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Invoice total
        /// </summary>
        [DataMember]
        public decimal InvoiceTotal { get; set; }

        /// <summary>
        /// Invoice balance
        /// </summary>
        [DataMember]
        public decimal InvoiceBalance { get; set; }

        /// <summary>
        /// Whether this is a reversed invoice or a fails receipt transaction
        /// </summary>
        [DataMember]
        public bool IsReversal { get; set; }

        /// <summary>
        /// List of fee earner components
        /// </summary>
        [DataMember]
        public List<FeeEarnerInvoiceComponent> Components { get; set; }

        /// <summary>
        /// Ledger amount
        /// </summary>
        [DataMember]
        public decimal LedgerAmount { get; set; }
        
        /// <summary>
        /// Ledger description
        /// </summary>
        [DataMember]
        public string LedgerDescription { get; set; }
        
        /// <summary>
        /// Payment method name
        /// </summary>
        [DataMember]
        public string PaymentMethodName { get; set; }
        
        /// <summary>
        /// Payment method details
        /// </summary>
        [DataMember]
        public string PaymentMethodDetails { get; set; }
        
        /// <summary>
        /// Other entity name
        /// </summary>
        [DataMember]
        public string OtherEntityName { get; set; }
    }
}
