using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for a bank feed site. It owns a set of accounts.
    /// </summary>
    [DataContract]
    public class BankFeedSite : EntityBase
    {
        public BankFeedSite()
        {
            // Creates the account set so callers can add to it without a null check.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // Deserialisation skips the constructor. Without this the set is null unless the data
            // supplies one.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
            BankFeedAccounts = new ObservableSet<BankFeedAccount>();
        }

        #region Properties (10) 

        [DataMember]
        public long BankFeedSiteID
        { get; set; }

        /// <summary>
        /// Text identifier, kept separate from the numeric key BankFeedSiteID.
        /// </summary>
        [DataMember]
        public string SiteID
        { get; set; }

        [DataMember]
        public string SiteName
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
        /// Serialised, and each account serialises its own transactions, so a site sends the whole
        /// tree below it.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<BankFeedAccount> BankFeedAccounts
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
