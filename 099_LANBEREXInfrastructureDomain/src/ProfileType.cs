/*
 * Stores one named profile type with audit stamps and a unique Guid, and has no relations of its
 * own. Initialise is empty but runs on both the constructor path and the deserialization path. Any
 * setup added to it will therefore apply to both.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A named type of profile.
    /// </summary>
    [DataContract]
    public class ProfileType : EntityBase
    {
        public ProfileType()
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
        public long ProfileTypeID { get; set; }

        /// <summary>
        /// ProfileTypeName has no length limit or required rule in this class.
        /// </summary>
        [DataMember]
        public string ProfileTypeName { get; set; }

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
