/*
 * Full matter contract: the Matter with its Division, a full ClientAggregate, and its employee,
 * associate, property, notification and label collections. Unlike MatterSimpleAggregate, it embeds
 * the complete client aggregate and carries notifications.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterAggregate
    {
        [DataMember]
        public Matter Matter { get; set; }
        [DataMember]
        public Division Division { get; set; }
        [DataMember]
        public ClientAggregate Client { get; set; }
        [DataMember]
        public EmployeeMatterAggregate[] Employees { get; set; }
        [DataMember]
        public MatterAssociateAggregate[] Associates { get; set; }
        [DataMember]
        public PropertyValueSimpleAggregate[] Properties { get; set; }
        [DataMember]
        public MatterNotification[] Notifications { get; set; }
        [DataMember]
        public MatterLabelAggregate[] MatterLabels { get; set; }
    }
}
