/*
 * Carries one association between two entities as plain values: the two entity identifiers, the
 * association type identifier, a reverse flag and a description.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
    [DataContract] public class EntityAssociationUpdateAggregate {
        [DataMember] public long EntityA_ID { get; set; }
        [DataMember] public long EntityB_ID { get; set; }
        [DataMember] public long AssociationTypeID { get; set; }
        [DataMember] public bool IsReverse { get; set; }
        [DataMember] public string Description { get; set; }
    }
}
