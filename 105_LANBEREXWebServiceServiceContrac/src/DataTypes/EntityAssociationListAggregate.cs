using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
    /// <summary>
    /// Holds a list of visible association types and entity associations
    /// </summary>
    [DataContract]
    public class EntityAssociationListAggregate {
        /// <summary>
        /// Converted entity associations
        /// </summary>
	    [DataMember] public EntityAssociationAggregate[] Associations { get; set; }
        /// <summary>
        /// Association types that are visible
        /// </summary>
	    [DataMember] public AssociationType[] AssociationTypes { get; set; }
    }
}
