/*
 * Summarises one disbursement set by pairing the domain entity with its supplier aggregate and two
 * decimal figures. Balance and TotalAmount are set separately; this type does not derive one from
 * the other.
 */
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class DisbursementSetSummary
    {
        [DataMember]
        public LANBEREX.Infrastructure.Domain.DisbursementSet DisbursementSet
        {
            get;
            set;
        }

        [DataMember]
        public SupplierAggregate SupplierAggregate
        {
            get;
            set;
        }

        [DataMember]
        public decimal Balance
        {
            get;
            set;
        }

        [DataMember]
        public decimal TotalAmount
        {
            get;
            set;
        }
    }
}
