/*
 * Combines a payment, its payment method and a TransactionSimpleAggregate, which itself carries a
 * transaction, payment, method and journal entries.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PaymentAggregate
    {
        [DataMember]
        public Payment Payment { get; set; }

        [DataMember]
        public PaymentMethod PaymentMethod { get; set; }

        [DataMember]
        public TransactionSimpleAggregate Transaction { get; set; }
    }
}
