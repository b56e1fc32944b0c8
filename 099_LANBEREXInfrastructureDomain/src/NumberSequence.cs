/*
 * Stores a named counter, its long Value and a Format string, with audit stamps and a unique Guid.
 * The class only holds these values. Nothing here increments Value or applies Format, so that work
 * falls to the code that loads and saves the row.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A named number sequence: the last number used and the format that numbers are shown in.
    /// </summary>
    [DataContract]
    public class NumberSequence : EntityBase
    {
        public NumberSequence()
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
        public long NumberSequenceID { get; set; }

        [DataMember]
        public string SequenceName { get; set; }

        [DataMember]
        public string Format { get; set; }

        /// <summary>
        /// Value is a long, so the counter has room for values up to 9,223,372,036,854,775,807.
        /// </summary>
        [DataMember]
        public long Value { get; set; }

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
        public Guid UniqueID { get; set; }
    }
}
