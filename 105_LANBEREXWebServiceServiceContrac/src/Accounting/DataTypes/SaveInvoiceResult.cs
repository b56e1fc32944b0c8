/*
 * Returns the outcome of saving an invoice as a tree. Each node carries an invoice ID, an optional
 * transaction ID and its ledger entries, and ChildInvoices holds further nodes of the same type.
 */
using System.Collections.Generic;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;

    [DataContract]
    public class SaveInvoiceResult
    {
        [DataMember]
        public long InvoiceID
        { 
            get;
            set;
        }

        /// <summary>
        /// Returns null if no transaction to post the invoice.
        /// </summary>
        [DataMember]
        public long? TransactionID
        { 
            get;
            set;
        }

        /// <summary>
        /// Because this list holds SaveInvoiceResult, results nest to any depth. For example, one
        /// parent with two children gives three InvoiceID values in total.
        /// </summary>
        [DataMember]
        public IList<SaveInvoiceResult> ChildInvoices
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike ChildInvoices, which is typed as the IList interface, this member uses the
        /// concrete List of LedgerEntry.
        /// </summary>
        [DataMember]
        public List<LedgerEntry> LedgerEntries
        {
            get;
            set;
        }
    }
}
