/*
 * Joins a property tree, rooted at a PropertyAggregate, with a list of property values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PropertyDataAggregate
    {

        [DataMember]
        public PropertyAggregate Property { get; set; }

        [DataMember]
        public IList<PropertyValueAggregate> PropertyValues { get; set; }
    }
}
