using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for one audit record, holding the action taken and the data before and after
    /// the change.
    /// </summary>
    [DataContract]
    public class AuditEntry : EntityBase
    {
        public AuditEntry()
        {
            // Kept for the same creation path as the other entities, though this class has no
            // collections to set up.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // The serialiser skips the constructor. This keeps the setup path the same if
            // collections are added later.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {

        }

        #region Properties (19) 

        [DataMember]
        public long AuditEntryID
        { get; set; }

        [DataMember]
        public Guid AuditID
        { get; set; }

        [DataMember]
        public string Action
        { get; set; }

        [DataMember]
        public string Description
        { get; set; }

        [DataMember]
        public long UserID
        { get; set; }

        [DataMember]
        public DateTime Time
        { get; set; }

        [DataMember]
        public string StatusCode
        { get; set; }

        /// <summary>
        /// Nullable, so an audit entry need not point to a source row.
        /// </summary>
        [DataMember]
        public long? SourceID
        { get; set; }

        [DataMember]
        public string BeforeData
        { get; set; }

        [DataMember]
        public string AfterData
        { get; set; }

        [DataMember]
        public string EventName
        { get; set; }

        [DataMember]
        public string Origin
        { get; set; }

        [DataMember]
        public byte[] Timestamp
        { get; set; }

        [DataMember]
        public DateTime CreatedOn
        { get; set; }

        [DataMember]
        public string CreatedBy
        { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn
        { get; set; }

        [DataMember]
        public string LastUpdatedBy
        { get; set; }

        [DataMember]
        public Guid UniqueID
        { get; set; }

        /// <summary>
        /// Not a DataMember, so the related user is never serialised. Receivers get only UserID.
        /// </summary>
        public virtual User User
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
