/*
 * A data-contract entity that links to one MYOBDataFile through DataFileID. It has the same audit
 * fields and unique ID as that file, plus constructor and deserialising hooks that currently
 * initialise nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Maps a transaction to an MYOB data file.
    /// </summary>
    [DataContract]
    public class MYOBTransactionMapping : EntityBase
    {
        public MYOBTransactionMapping()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Both the constructor and deserialisation call this, so any state added here is set up in
        /// both cases.
        /// </summary>
        private void Initialise()
        {
        }

        [DataMember]
        public long MYOBTransactionMappingID { get; set; }

        /// <summary>
        /// Only this key is serialised. The DataFile object it refers to has no DataMember
        /// attribute.
        /// </summary>
        [DataMember]
        public long DataFileID { get; set; }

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

        /// <summary>
        /// The ForeignKey attribute names DataFileID as the key behind this reference. The property
        /// is virtual so an ORM proxy can load it, and it is not serialised.
        /// </summary>
        [ForeignKey("DataFileID")]
        public virtual MYOBDataFile DataFile { get; set; }
    }
}
