using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for one bank feed account within a site, together with its imported
    /// transactions.
    /// </summary>
    [DataContract]
    public class BankFeedAccount : EntityBase
    {
        public BankFeedAccount()
        {
            // Creates the transaction set so it is never null on a new account.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // Needed because the serialiser does not call the constructor. Without it the set is
            // null when the data carries none.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
            BankFeedTransactions = new ObservableSet<BankFeedTransaction>();
        }

        #region Properties (10) 

        [DataMember]
        public long BankFeedAccountID
        { get; set; }

        [DataMember]
        public long BankFeedSiteID
        { get; set; }

        [DataMember]
        public string RefreshStatus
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
        /// Not a DataMember, so the parent site is never sent. Only BankFeedSiteID crosses the
        /// wire.
        /// </summary>
        public virtual BankFeedSite BankFeedSite
        { get; set; }

        /// <summary>
        /// Serialised, so sending an account also sends all of its loaded transactions.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<BankFeedTransaction> BankFeedTransactions
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
