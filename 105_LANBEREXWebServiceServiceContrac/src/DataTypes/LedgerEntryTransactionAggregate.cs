/*
 * Sends a ledger entry, a journal entry and a transaction together as one data contract. Nothing
 * here checks that they are related.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

    [DataContract]
    public class LedgerEntryTransactionAggregate
    {
        [DataMember]
        public LedgerEntry LedgerEntry { get; set; }

        [DataMember]
        public JournalEntry JournalEntry { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }
    }
}
