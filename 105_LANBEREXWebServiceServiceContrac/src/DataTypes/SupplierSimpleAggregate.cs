/*
 * Lighter counterpart of SupplierAggregate: a supplier with a simple entity aggregate and no
 * property values.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class SupplierSimpleAggregate
    {
        [DataMember]
        public Supplier Supplier { get; set; }

        [DataMember]
        public EntitySimpleAggregate Entity { get; set; }
    }
}
