/*
 * Defines a custom property: its name, display name, data type code and flags, an optional parent
 * property, an optional workflow definition, and the value collections that hang off it.
 * Initialise creates every collection, so none is null on a new or deserialized object. None of
 * the collections is a [DataMember], so serialization sends only the scalar fields and ids.
 * ParentPropertyID is bound with [ForeignKey] because the class refers to its own type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A custom property that clients, employees, matters or suppliers can have values for (the subclasses say which); a property can hold look-up values and child properties.
    /// </summary>
    [DataContract]
    public class Property : EntityBase
    {
        public Property()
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
            ClientPropertyValues = new ObservableSet<ClientPropertyValue>();
            EmployeePropertyValues = new ObservableSet<EmployeePropertyValue>();
            MatterPropertyValues = new ObservableSet<MatterPropertyValue>();
            Properties = new ObservableSet<Property>();
            PropertyValues = new ObservableSet<PropertyValue>();
            SupplierPropertyValues = new ObservableSet<SupplierPropertyValue>();
        }

        [DataMember]
        public long PropertyID { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        /// <summary>
        /// ParentPropertyID is null for a top-level property. Otherwise it holds the id of the
        /// parent, which ParentProperty below loads.
        /// </summary>
        [DataMember]
        public long? ParentPropertyID { get; set; }

        [DataMember]
        public short DataType { get; set; }

        /// <summary>
        /// IsLookUp, IsSystem and IsReadOnly are plain stored flags, and this class does not
        /// enforce any of them.
        /// </summary>
        [DataMember]
        public bool IsLookUp { get; set; }

        [DataMember]
        public string PropertyDisplayName { get; set; }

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
        public bool IsReadOnly { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        /// <summary>
        /// WorkflowDefinitionID is optional, and WorkflowDefinition below is its navigation.
        /// </summary>
        [DataMember]
        public long? WorkflowDefinitionID { get; set; }

        public virtual ObservableSet<ClientPropertyValue> ClientPropertyValues { get; set; }

        public virtual ObservableSet<EmployeePropertyValue> EmployeePropertyValues { get; set; }

        public virtual ObservableSet<MatterPropertyValue> MatterPropertyValues { get; set; }

        [ForeignKey("ParentPropertyID")]
        public virtual Property ParentProperty { get; set; }

        /// <summary>
        /// Properties holds the child properties, whose ParentPropertyID points at this one. As the
        /// only collection of Property, it pairs with ParentProperty as the two ends of one
        /// self-reference.
        /// </summary>
        public virtual ObservableSet<Property> Properties { get; set; }

        public virtual ObservableSet<PropertyValue> PropertyValues { get; set; }

        public virtual ObservableSet<SupplierPropertyValue> SupplierPropertyValues { get; set; }

        public virtual WorkflowDefinition WorkflowDefinition { get; set; }
    }
}
