/*
 * Pairs an account with a paged list of journal entry aggregates, sent together as one data
 * contract. Both properties are virtual, so a subclass can override them.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class AccountJournalEntriesAggregate
    {
        [DataMember]
        public virtual Account Account { get; set; }

        [DataMember]
        public virtual PagedList<JournalEntryAggregate> JournalEntries { get; set; }
    }
}
