using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
    /// <summary>
    /// Journal entry aggregate
    /// </summary>
    [DataContract]
    public class JournalEntryAggregate {
        /// <summary>
        /// Gets or sets the journal entry.
        /// </summary>
        /// <value>The journal entry.</value>
        [DataMember]
        public JournalEntry JournalEntry { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="JournalEntryAggregate"/> is debit.
        /// </summary>
        /// <value><c>true</c> if debit; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsDebit { get; set; }
        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        /// <value>The account.</value>
        [DataMember]
        public Account Account { get; set; }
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
        /// Gets or sets the ledger entries.
        /// </summary>
        /// <value>The ledger entries.</value>
        [DataMember]
        public LedgerEntryAggregate[] LedgerEntries { get; set; }
    }
}
