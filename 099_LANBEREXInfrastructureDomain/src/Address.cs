/*
 * Entity holding one postal address of an entity, with audit columns and two formatted display
 * strings. Both display properties trim commas, spaces and line breaks from the ends of each part
 * and pass the results to format strings held in UI resources. They differ only in how embedded
 * line breaks in AddressLine are treated. Initialise is empty, but the constructor and the
 * deserialization hook still call it.
 */
using SelbeRa.BusinessCore.Resources;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Address : EntityBase
    {
        public Address()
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
        public Int64 AddressID { get; set; }
        [DataMember]
        public Int64 EntityID { get; set; }
        [DataMember]
        public String AttentionOf { get; set; }
        [DataMember]
        public String AddressType { get; set; }
        [DataMember]
        public String AddressLine { get; set; }
        [DataMember]
        public String Suburb { get; set; }
        [DataMember]
        public String State { get; set; }
        [DataMember]
        public String PostCode { get; set; }
        [DataMember]
        public String Country { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public String CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public String LastUpdatedBy { get; set; }
        [DataMember]
        public Byte[] Timestamp { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        public virtual Entity Entity { get; set; }

        [Obsolete("Use PersonUtils.GetMultilineAddress()")]
        public virtual string MultilineDisplayAddress
        {
            get
            {
                // A null AddressLine becomes an empty string, while the other null parts stay
                // null, which string.Format renders as empty. For example, a Suburb of "
                // Sydney,\r\n" is passed as "Sydney".
                return string.Format(UIResources.MultilineAddressFormat,
                (AddressLine ?? "").Trim(new[] { ',', ' ', '\r', '\n' }),
                Suburb?.Trim(new[] { ',', ' ', '\r', '\n' }),
                State?.Trim(new[] { ',', ' ', '\r', '\n' }),
                PostCode?.Trim(new[] { ',', ' ', '\r', '\n' }),
                Country?.Trim(new[] { ',', ' ', '\r', '\n' }));
            }
        }

        [Obsolete("Use PersonUtils.GetSingleLineAddress()")]
        public virtual string SinglelineDisplayAddress
        {
            get
            {
                // Replacing CRLF first turns each Windows line break into a comma separator, so "1
                // Main St\r\nLevel 2" becomes "1 Main St, Level 2". Any bare CR or LF characters
                // left over are then dropped with no separator.
                return string.Format(UIResources.SingleLineAddressFormat,
                    (AddressLine ?? "").Replace("\r\n", ", ").Replace("\r", "").Replace("\n", "").Trim(new[] { ',', ' ', '\r', '\n' }),
                    Suburb?.Trim(new[] { ',', ' ', '\r', '\n' }),
                    State?.Trim(new[] { ',', ' ', '\r', '\n' }),
                    PostCode?.Trim(new[] { ',', ' ', '\r', '\n' }),
                    Country?.Trim(new[] { ',', ' ', '\r', '\n' }));
            }
        }
    }
}
