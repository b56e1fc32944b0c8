/*
 * Describes one property value, linked by ID to its property and optionally to a parent value. The
 * value itself is held as a SqlVariant, with nested child values as an array.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PropertyValueAggregate
    {
        [DataMember]
        public long PropertyValueID { get; set; }

        [DataMember]
        public long PropertyID { get; set; }

        /// <summary>
        /// Nullable, so a value without a parent leaves this null.
        /// </summary>
        [DataMember]
        public long? ParentPropertyValueID { get; set; }

        [DataMember]
        public bool IsSystem { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public SqlVariant Value { get; set; }

        [DataMember]
        public PropertyValueAggregate[] ChildValues { get; set; }
    }
}
