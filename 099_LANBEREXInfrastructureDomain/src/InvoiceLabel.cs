/*
 * Serializable link between an invoice and a label, held by InvoiceID and LabelID. The Label
 * object itself is a [DataMember], so the linked label travels with the link. Invoice is not
 * serialized and is null after deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "InvoiceLabel")]
    public class InvoiceLabel : EntityBase
    {
        public InvoiceLabel()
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

        [DataMember]
        public long InvoiceLabelID { get; set; }
        [DataMember]
        public long LabelID { get; set; }
        [DataMember]
        public long InvoiceID { get; set; }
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
        /// <summary>
        /// Unlike Invoice, this property is neither virtual nor left out of the contract, so the
        /// whole Label, including its Enabled flag, is serialized with each link.
        /// </summary>
        [DataMember]
        public Label Label { get; set; }
    }
}
