/*
 * SupplierPropertyValue ties a supplier and a property together by ID and keeps the value itself
 * in a SqlVariant, with audit fields. Initialise, run by the constructor and before
 * deserialization, creates an empty SqlVariant so PropertyValue can be read or set through its
 * Value right away.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class SupplierPropertyValue : EntityBase
    {
        #region Constructor
        public SupplierPropertyValue()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            PropertyValue = new SqlVariant();
        }
        #endregion
        #endregion

        #region --- Persisted Properties ---
        [DataMember]
        public long SupplierPropertyValueID { get; set; }
        [DataMember]
        public long SupplierID { get; set; }
        [DataMember]
        public long PropertyID { get; set; }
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
        /// <summary>
        /// Serialized as a nested contract; incoming data replaces the instance from Initialise,
        /// and an instance with no field set reads back as null through Value.
        /// </summary>
        [DataMember]
        public SqlVariant PropertyValue { get; set; }

        /// <summary>
        /// Neither reference is serialized; only PropertyID and SupplierID cross the wire.
        /// </summary>
        public virtual Property Property { get; set; }
        public virtual Supplier Supplier { get; set; }
        #endregion

    }
}
