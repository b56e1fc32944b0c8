/*
 * Extends Document with the custody record of a physical document. It records when and from whom
 * the document came, where it was sent, its deed details, review, check-out and check-in, and the
 * packet it is stored in. Only [DataMember] properties are serialized, and [ForeignKey] ties each
 * navigation property to its key column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A paper document held in safe custody: which packet it is in, who has it checked out, where it was sent and when it was reviewed.
    /// </summary>
    [DataContract]
    public class PaperDocument : Document
    {
        public PaperDocument()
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
        }

        [DataMember]
        public string ReceivedFrom { get; set; }

        [DataMember]
        public DateTime? ReceivedOn { get; set; }

        [DataMember]
        public DateTime? SentOutOn { get; set; }

        [DataMember]
        public DateTime? DocumentDate { get; set; }

        [DataMember]
        public string SentOutTo { get; set; }

        [DataMember]
        public long? SentOutToID { get; set; }

        [DataMember]
        public string SentToAddress { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public string DeedNumber { get; set; }

        [DataMember]
        public DateTime? ReviewedOn { get; set; }

        [DataMember]
        public string ReviewedBy { get; set; }

        /// <summary>
        /// PacketID is non-nullable, so every paper document must name a packet. DocumentPacket
        /// below is joined through this column.
        /// </summary>
        [DataMember]
        public long PacketID { get; set; }

        [DataMember]
        public bool SentOutPerm { get; set; }

        [DataMember]
        public DateTime? CheckOutOn { get; set; }

        /// <summary>
        /// CheckInBy has no navigation property of its own and is kept only as a bare employee id.
        /// </summary>
        [DataMember]
        public long? CheckOutBy { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public short? DeedStatus { get; set; }

        [DataMember]
        public DateTime? CheckInOn { get; set; }

        [DataMember]
        public long? CheckInBy { get; set; }

        [DataMember]
        public string StorageID { get; set; }

        [ForeignKey("PacketID")]
        public virtual DocumentPacket DocumentPacket { get; set; }

        /// <summary>
        /// [ForeignKey] binds Employee to CheckOutBy. Employee is therefore the person who checked
        /// the document out, not the one who checked it in.
        /// </summary>
        [ForeignKey("CheckOutBy")]
        public virtual Employee Employee { get; set; }
    }
}
