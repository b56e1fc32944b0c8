/*
 * Pairs a MatterAssociate record with a simple aggregate of its entity, as
 * ClientAssociateAggregate does for clients.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterAssociateAggregate
    {
        [DataMember]
        public MatterAssociate MatterAssociate { get; set; }
        [DataMember]
        public EntitySimpleAggregate EntityAggregate { get; set; }
    }
}
