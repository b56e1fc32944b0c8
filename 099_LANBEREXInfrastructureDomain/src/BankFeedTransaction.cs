using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for a transaction imported under a bank feed account.
    /// </summary>
    [DataContract]
    public class BankFeedTransaction : EntityBase
    {
        public BankFeedTransaction()
        {
            // There is nothing to set up, but this keeps the same path as the deserialisation
            // hook.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // Runs in place of the constructor on deserialisation.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {

        }

        #region Properties (8) 

        [DataMember]
        public long BankFeedTransactionID
        { get; set; }

        [DataMember]
        public long BankFeedAccountID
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

        /// <summary>
        /// Not a DataMember, so this back link is not sent. Only BankFeedAccountID crosses the
        /// wire.
        /// </summary>
        public virtual BankFeedAccount BankFeedAccount
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
