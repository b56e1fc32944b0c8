using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Lightweight ledger entry aggregate to improve data serialization performance
    /// </summary>
    [DataContract]
    public class LedgerEntrySimpleAggregate
    {
        /// <summary>
        /// Gets or sets the ledger entry.
        /// </summary>
        /// <value>The ledger entry.</value>
        [DataMember]
        public LedgerEntry LedgerEntry { get; set; }
        /// <summary>
        /// Gets or sets the journal entry.
        /// </summary>
        /// <value>The journal entry.</value>
        [DataMember]
        public JournalEntry JournalEntry { get; set; }
        /// <summary>
        /// Gets or sets the transaction.
        /// </summary>
        /// <value>The transaction.</value>
        [DataMember]
        public Transaction Transaction { get; set; }
        /// <summary>
        /// Gets or sets the payment.
        /// </summary>
        /// <value>The payment.</value>
        [DataMember]
        public Payment Payment { get; set; }
        /// <summary>
        /// Gets or sets the payment method in the case of transactions from money account journals.
        /// </summary>
        /// <value>The payment method.</value>
        [DataMember]
        public PaymentMethod PaymentMethod { get; set; }    
        /// <summary>
        /// Gets or sets the invoice.
        /// </summary>
        /// <value>The invoice.</value>
        [DataMember]
        public Invoice Invoice { get; set; }
        /// <summary>
        /// Gets or sets the disbursement.
        /// </summary>
        /// <value>The disbursement.</value>
        [DataMember]
        public Disbursement Disbursement { get; set; }
        /// <summary>
        /// Gets or sets the disbursement set.
        /// </summary>
        /// <value>The disbursement set.</value>
        [DataMember]
        public DisbursementSet DisbursementSet { get; set; }
        /// <summary>
        /// Gets or sets the type of the ledger depending on what split type it refers to (has a disbursement, has a invoice, has a disbursement set)
        /// </summary>
        /// <value>The type of the ledger.</value>
        [DataMember]
        public LedgerType LedgerType { get; set; }
        /// <summary>
        /// Gets or sets the ledger entry components.
        /// </summary>
        /// <value>The ledger entry components.</value>
        [DataMember]
        public BindingList<LedgerEntryComponent> LedgerEntryComponents { get; set; }     
        /// <summary>
        /// Gets or sets the tax.
        /// </summary>
        /// <value>The tax.</value>
        [DataMember]
        public decimal Tax { get; set; }                
    }
}
