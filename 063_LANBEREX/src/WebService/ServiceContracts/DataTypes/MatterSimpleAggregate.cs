/*
 * Lighter matter contract. It matches MatterAggregate but uses a ClientSimpleAggregate in place of
 * the full client and carries no notifications; associates appear as MatterAssociates rather than
 * Associates. All of its collections are arrays.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterSimpleAggregate
    {
        [DataMember]
        public Matter Matter { get; set; }
        [DataMember]
        public MatterAssociateAggregate[] MatterAssociates { get; set; }
        [DataMember]
        public PropertyValueSimpleAggregate[] Properties { get; set; }
        [DataMember]
        public ClientSimpleAggregate Client { get; set; }
        [DataMember]
        public EmployeeMatterAggregate[] Employees { get; set; }
        [DataMember]
        public Division Division { get; set; }
        [DataMember]
        public MatterLabelAggregate[] MatterLabels { get; set; }
    }
}
