/*
 * Bundles a supplier record with its full entity aggregate and a list of simple property values,
 * so the whole supplier travels as one data contract.
 */
using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class SupplierAggregate
    {
        /// <summary>
        /// Gets or sets the supplier.
        /// </summary>
        [DataMember]
        public Supplier Supplier { get; set; }

        [DataMember]
        public IList<PropertyValueSimpleAggregate> PropertyValues { get; set; }

        [DataMember]
        public EntityAggregate Entity { get; set; }
    }
}
