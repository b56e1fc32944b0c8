/*
 * ReportDefinition is a flat data-contract entity describing a stored report: its names, context,
 * description, an opaque byte payload in DefinitionData, a timestamp and audit fields. Every
 * property is a DataMember and there are no collections, so Initialise does nothing and all fields
 * keep their defaults until set.
 */
#region --- Using ---
using System;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class ReportDefinition : EntityBase
    {
        #region Constructor
        public ReportDefinition()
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
        public long ReportDefinitionID { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string Context { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        /// <summary>
        /// Serialized as raw bytes; this class neither reads nor checks the content, so its format
        /// depends on whoever writes it.
        /// </summary>
        [DataMember]
        public byte[] DefinitionData { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }

        #endregion
    }
}
