/*
 * Lighter client contract than ClientAggregate: only the Client, its label aggregates and a simple
 * entity aggregate, with no associates, properties or employees.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class ClientSimpleAggregate
    {
        [DataMember]
        public Client Client { get; set; }
        [DataMember]
        public ClientLabelAggregate[] ClientLabels { get; set; }
        [DataMember]
        public EntitySimpleAggregate Entity { get; set; }
    }
}
