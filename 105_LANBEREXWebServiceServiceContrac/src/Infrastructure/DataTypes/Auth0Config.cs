/*
 * Serializable Auth0 sign-in settings: an on/off switch plus strings for domain, client id,
 * callback URL and logout URL.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using LANBEREX.Infrastructure.Library;
    using System.Runtime.Serialization;

    [DataContract]
    public class Auth0Config
    {
        [DataMember]
        public bool UseAuth0 { get; set; }

        [DataMember]
        public string Auth0Domain { get; set; }

        [DataMember]
        public string Auth0ClientId { get; set; }

        /// <summary>
        /// Auth0CallbacktUrl and Auth0LogouttUrl are also the serialized member names, so renaming
        /// either changes the contract.
        /// </summary>
        [DataMember]
        public string Auth0CallbacktUrl { get; set; }

        [DataMember]
        public string Auth0LogouttUrl { get; set; }
    }
}
