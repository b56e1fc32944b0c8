/*
 * Serializable free-text note, optionally tied to an invoice through a nullable InvoiceID. Only
 * the scalar fields are data members, and the Invoice navigation property is left out of the
 * serialized form. Initialise is the shared default hook for construction and deserialization and
 * sets nothing.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "InvoiceNote")]
    public class InvoiceNote : EntityBase
    {
        public InvoiceNote()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        /// <summary>
        /// The key is named NoteID rather than after the class.
        /// </summary>
        [DataMember]
        public long NoteID { get; set; }
        [DataMember]
        public Nullable<long> InvoiceID { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }

        public virtual Invoice Invoice { get; set; }
    }
}
