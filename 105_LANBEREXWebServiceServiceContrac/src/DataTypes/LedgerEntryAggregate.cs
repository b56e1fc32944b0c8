using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Ledger entry aggregate
    /// </summary>
    [DataContract]
    public class LedgerEntryAggregate
    {
        /// <summary>
        /// Gets or sets the ledger entry.
        /// </summary>
        /// <value>The ledger entry.</value>
        [DataMember]
        public LedgerEntry LedgerEntry { get; set; }    
        /// <summary>
        /// Gets or sets the ledger.
        /// </summary>
        /// <value>The ledger.</value>
        [DataMember]
        public LedgerAggregate Ledger { get; set; }
        /// <summary>
        /// Gets or sets the matter.
        /// </summary>
        /// <value>The matter.</value>
        [DataMember]
        public MatterSimpleAggregate Matter { get; set; }
        /// <summary>
        /// Gets or sets the invoice.
        /// </summary>
        /// <value>The invoice.</value>
        [DataMember]
        public Invoice Invoice { get; set; }
        /// <summary>
        /// Gets or sets the disbursement set.
        /// </summary>
        /// <value>The disbursement set.</value>
        [DataMember]
        public DisbursementSet DisbursementSet { get; set; }
    }
}
