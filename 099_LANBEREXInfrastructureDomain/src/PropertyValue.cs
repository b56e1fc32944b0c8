/*
 * Stores one value of a property as a SqlVariant, with an optional parent value for nesting and
 * the child values under it. Initialise creates the child set and a new SqlVariant, so neither
 * starts out null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A value of a look-up property; values can be nested under a parent value.
    /// </summary>
    [DataContract]
    public class PropertyValue : EntityBase
    {
        public PropertyValue()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            PropertyValues = new ObservableSet<PropertyValue>();
            // Value is a [DataMember]. When deserialization finds Value in the payload, that
            // replaces this instance; when the payload has no Value, the SqlVariant created here
            // stays.
            Value = new SqlVariant();
        }

        [DataMember]
        public long PropertyValueID { get; set; }

        /// <summary>
        /// PropertyID is non-nullable, so each value belongs to exactly one property, which
        /// Property below loads.
        /// </summary>
        [DataMember]
        public long PropertyID { get; set; }

        [DataMember]
        public long? ParentPropertyValueID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public bool IsSystem { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public SqlVariant Value { get; set; }

        [ForeignKey("ParentPropertyValueID")]
        public virtual PropertyValue ParentPropertyValue { get; set; }

        public virtual Property Property { get; set; }

        public virtual ObservableSet<PropertyValue> PropertyValues { get; set; }
    }
}
