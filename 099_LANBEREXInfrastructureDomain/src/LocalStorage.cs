/*
 * Serializable stored file: a file name, its full content as a byte array, a deleted flag and
 * audit fields. Every field, including the content, is a [DataMember], so serializing a record
 * carries the whole file. Initialise, which runs on construction and before deserialization, sets
 * no defaults.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "LocalStorage")]
    public class LocalStorage : EntityBase
    {
        public LocalStorage()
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
        public long StorageID { get; set; }
        [DataMember]
        public string FileName { get; set; }
        /// <summary>
        /// The whole content is held in memory, and this class puts no limit on its size.
        /// </summary>
        [DataMember]
        public byte[] File { get; set; }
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
        public bool IsDeleted { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
    }
}
