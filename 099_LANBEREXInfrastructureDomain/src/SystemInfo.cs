/*
 * SystemInfo is a flat data-contract entity holding version, install date and status text with
 * audit fields; with no collections, Initialise is empty and construction and deserialization add
 * nothing.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class SystemInfo : EntityBase
    {
        #region Constructor
        public SystemInfo()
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
        }
        #endregion
        #endregion

        #region Properties
        [DataMember]
        public long SystemInfoID { get; set; }
        [DataMember]
        public string Version { get; set; }
        /// <summary>
        /// Kept as a string rather than a DateTime, so this class does no date parsing or
        /// validation.
        /// </summary>
        [DataMember]
        public string InstallDate { get; set; }
        /// <summary>
        /// Free text; no set of allowed values is enforced here.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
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

        #endregion
    }
}
