/*
 * Pairs a ClientAssociate record with a simple aggregate of its entity, so the associate's entity
 * details travel with it.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class ClientAssociateAggregate
    {
        [DataMember]
        public ClientAssociate ClientAssociate { get; set; }
        [DataMember]
        public EntitySimpleAggregate EntityAggregate { get; set; }
    }
}
