using System;
using System.Runtime.Serialization;

#region LANBEREX.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for a reusable text snippet that can be looked up by Shortcut.
    /// </summary>
    [DataContract]
    public class AutoText : EntityBase
    {
        public AutoText()
        {
            // Setup is shared with deserialisation, which skips constructors. It does nothing yet.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
        }

        #region Properties (12) 

        [DataMember]
        public long AutoTextID
        { get; set; }

        /// <summary>
        /// A short code. Its meaning is defined outside this class.
        /// </summary>
        [DataMember]
        public short Type
        { get; set; }

        [DataMember]
        public string Name
        { get; set; }

        [DataMember]
        public string Description
        { get; set; }

        [DataMember]
        public string Shortcut
        { get; set; }

        /// <summary>
        /// Soft delete flag. The row stays stored and readers must filter on it.
        /// </summary>
        [DataMember]
        public bool IsDeleted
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

        #endregion Properties 
    }
}

#endregion
