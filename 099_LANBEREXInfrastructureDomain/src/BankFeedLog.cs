using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract recording one import run for an account.
    /// </summary>
    [DataContract]
    public class BankFeedLog : EntityBase
    {
        public BankFeedLog()
        {
            // Kept for the same creation path as the other entities. There is nothing to set up
            // yet.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // Runs in place of the constructor when the object is deserialised.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {

        }

        #region Properties (9) 

        [DataMember]
        public long BankFeedLogID
        { get; set; }

        /// <summary>
        /// Plain identifier with no navigation property, so no related account object is loaded or
        /// sent.
        /// </summary>
        [DataMember]
        public long AccountID
        { get; set; }

        [DataMember]
        public DateTime ImportedOn
        { get; set; }

        /// <summary>
        /// Nullable, so a log entry may have no end point recorded.
        /// </summary>
        [DataMember]
        public DateTime? ImportedTo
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

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
