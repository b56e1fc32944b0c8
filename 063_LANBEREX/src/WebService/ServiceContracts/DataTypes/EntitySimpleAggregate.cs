/*
 * Lighter entity contract holding the Entity, its contacts, addresses and primary entity, with no
 * associates or access control.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EntitySimpleAggregate
    {
        [DataMember]
        public Entity Entity { get; set; }
        [DataMember]
        public Contact[] Contacts { get; set; }
        [DataMember]
        public Address[] Addresses { get; set; }
        /// <summary>
        /// Nests the same type, so a primary-entity chain must end in null to serialize.
        /// </summary>
        [DataMember]
        public EntitySimpleAggregate PrimaryEntity { get; set; }
    }
}
