/*
 * Has the same shape as DisbursementSetAggregate without the ledger entries array. It carries only
 * DataContract and not Serializable, so binary serialization does not apply to it.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class DisbursementSetSimpleAggregate
    {
        [DataMember]
        public DisbursementSet DisbursementSet { get; set; }

        [DataMember]
        public SupplierAggregate SupplierAggregate { get; set; }

        [DataMember]
        public DisbursementSimpleAggregate[] Disbursements { get; set; }
        
        [DataMember]
        public decimal Balance { get; set; }
    }
}
