/*
 * Holds an EntityAssociation record with simple aggregates of its two sides, EntityA and EntityB,
 * so both entities travel with the link.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EntityAssociationAggregate
    {
        [DataMember]
        public EntityAssociation EntityAssociation { get; set; }
        [DataMember]
        public EntitySimpleAggregate EntityA { get; set; }
        [DataMember]
        public EntitySimpleAggregate EntityB { get; set; }
    }
}
