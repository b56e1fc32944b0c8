using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Wraps the domain Payment and PaymentMethod so both travel in one data contract.
    /// </summary>
    [DataContract]
    public class PaymentSimpleAggregate
    {
        [DataMember]
        public Payment Payment { get; set; }

        [DataMember]
        public PaymentMethod PaymentMethod { get; set; }

    }
}
