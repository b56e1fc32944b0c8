/*
 * Data-contract wrapper of an AssociationType that adds nothing to its decorator base;
 * DirectedAssociationType builds on it.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    [DataContract]
    public class FormattedAssociationType : AssociationTypeDecorator
    {
        public FormattedAssociationType(AssociationType inner)
            : base(inner)
        {
        }
    }
}
