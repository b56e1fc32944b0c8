using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for a firm's login to the bank feed provider.
    /// </summary>
    [DataContract]
    public class BankFeedFirm : EntityBase
    {
        public BankFeedFirm()
        {
            // There are no collections, but setup is kept in step with the deserialisation path.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // The serialiser bypasses the constructor, so any future setup must also run here.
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
        public long BankFeedFirmID
        { get; set; }

        [DataMember]
        public Guid FirmSiteID
        { get; set; }

        [DataMember]
        public string UserName
        { get; set; }

        /// <summary>
        /// A DataMember, so this value is included whenever the entity is serialised.
        /// </summary>
        [DataMember]
        public string Password
        { get; set; }

        [DataMember]
        public bool Enabled
        { get; set; }

        /// <summary>
        /// Null until a provider login has been recorded.
        /// </summary>
        [DataMember]
        public DateTime? LastProviderLoginOn
        { get; set; }

        /// <summary>
        /// Also a DataMember, so it travels with the entity like the password.
        /// </summary>
        [DataMember]
        public string ProviderSessionToken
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
