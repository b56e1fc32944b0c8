/*
 * Carries one property value as a SqlVariant, together with the ID and name of its property.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PropertyValueSimpleAggregate
    {
        [DataMember]
        public SqlVariant PropertyValue { get; set; }
        [DataMember]
        public Int64 PropertyID { get; set; }
        [DataMember]
        public String PropertyName { get; set; }
    }
}
