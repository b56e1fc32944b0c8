/*
 * Full entity contract. It holds an Entity with its contacts, addresses and association
 * aggregates, a nested primary entity, and access-control data (resource name, ACL and ACL GUID).
 * The type declares IAccessControlledResource.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EntityAggregate : IAccessControlledResource
    {
        [DataMember]
        public Entity Entity { get; set; }
        /// <summary>
        /// Nests the same type, so a chain of primary entities must end in null; the default data
        /// contract settings cannot serialize a cycle.
        /// </summary>
        [DataMember]
        public EntityAggregate PrimaryEntity { get; set; }
        [DataMember]
        public Contact[] Contacts { get; set; }
        [DataMember]
        public Address[] Addresses { get; set; }
        [DataMember]
        public EntityAssociationAggregate[] Associates { get; set; }
        [DataMember]
        public String ResourceName { get; set; }
        [DataMember]
        public ResourceACL ACL { get; set; }

        /// <summary>
        /// GUID value to set the ACL Aggregate entity as Standalone
        /// (null value) or Share (Guid)
        /// </summary>
        [DataMember]
        public Guid? ACLGuid { get; set; }
    }
}
