/*
 * Smaller form of a transaction: the transaction, its payment and payment method, and an array of
 * journal entries, without ledgers, accounts or other related records.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class TransactionSimpleAggregate
    {
        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public Payment Payment { get; set; }

        [DataMember]
        public PaymentMethod PaymentMethod { get; set; }

        [DataMember]
        public JournalEntry[] JournalEntries { get; set; }
    }
}
