/*
 * Returns a single journal, a list of journals and one page of simple transactions together. The
 * virtual properties let subclasses override them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class JournalTransactionsAggregate
    {
        [DataMember]
        public virtual JournalAggregate Journal  { get; set; }

        [DataMember]
        public virtual List<JournalAggregate> Journals { get; set; }

        [DataMember]
        public virtual PagedList<TransactionSimpleAggregate> Transactions { get; set; }
    }
}
