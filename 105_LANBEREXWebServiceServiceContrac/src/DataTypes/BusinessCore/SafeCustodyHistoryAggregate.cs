/*
 * Pairs one safe custody history record with a simple employee aggregate, so both are serialized
 * together as a single contract.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore
{
    [DataContract]
    public class SafeCustodyHistoryAggregate
    {
        [DataMember]
        public SafeCustodyHistory History { get; set; }

        [DataMember]
        public EmployeeSimpleAggregate Employee { get; set; }
    }
}
