/*
 * Forms a tree of properties. Each node holds a property and a list of child nodes of the same
 * type, to any depth.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PropertyAggregate
    {

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public IList<PropertyAggregate> ChildProperties { get; set; }
    }
}
