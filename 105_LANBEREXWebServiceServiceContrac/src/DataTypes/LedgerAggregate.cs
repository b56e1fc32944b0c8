using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Ledger aggregate
    /// </summary>
    [DataContract]
    public class LedgerAggregate
    {
        /// <summary>
        /// Gets or sets the ledger.
        /// </summary>
        /// <value>The ledger.</value>
        [DataMember]
        public Ledger Ledger { get; set; }
        /// <summary>
        /// Gets or sets the matter.
        /// </summary>
        /// <value>The matter.</value>
        [DataMember]
        public AccountingMatterAggregate Matter { get; set; }
        /// <summary>
        /// Gets or sets the supplier.
        /// </summary>
        /// <value>The supplier.</value>
        [DataMember]
        public SupplierAggregate Supplier { get; set; }
    }
}
