using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Callers can set this only through the constructor. The list is stored as given, so it is
    /// shared with the caller, not copied. Reading from the wire skips this constructor.
    /// </summary>
    [DataContract]
    public class TransitEntriesAggregate
    {
        public TransitEntriesAggregate(Matter matter, IList<TransitEntry> transitEntries, decimal balance)
        {
            Matter = matter;
            TransitEntries = transitEntries;
            Balance = balance;
        }

        /// <summary>
        /// Gets the matter for this set of transit entries.
        /// </summary>
        [DataMember]
        public Matter Matter { get; private set; }

        /// <summary>
        /// Gets the matters transit entries.
        /// </summary>
        [DataMember]
        public IList<TransitEntry> TransitEntries { get; private set; }

        /// <summary>
        /// Gets the matter transits balance.
        /// </summary>
        [DataMember]
        public decimal Balance { get; private set; }
    }
}
