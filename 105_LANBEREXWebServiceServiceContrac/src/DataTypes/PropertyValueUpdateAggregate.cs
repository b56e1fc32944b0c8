/*
 * Names a property by ID and gives the SqlVariant value to write for it.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PropertyValueUpdateAggregate
    {

        [DataMember]
        public long PropertyID { get; set; }

        [DataMember]
        public SqlVariant PropertyValue { get; set; }
    }
}
