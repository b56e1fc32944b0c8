/*
 * Data contract bundling a Client with its property values, associates, parent client, entity,
 * employee links and labels for transport. Each member is a separate nested aggregate, and any of
 * them may be null if the caller leaves it unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class ClientAggregate
    {
        [DataMember]
        public Client Client { get; set; }
        [DataMember]
        public IList<PropertyValueSimpleAggregate> PropertyValues { get; set; }
        [DataMember]
        public IList<ClientAssociateAggregate> ClientAssociates { get; set; }
        [DataMember]
        public EntitySimpleAggregate ParentClient { get; set; }
        [DataMember]
        public EntityAggregate Entity { get; set; }
        [DataMember]
        public IList<EmployeeClientAggregate> EmployeeClients { get; set; }
        [DataMember]
        public ClientLabelAggregate[] ClientLabels { get; set; }
    }
}
