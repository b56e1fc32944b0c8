/*
 * Returns a security token with a user aggregate whose password the constructor clears.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class SecurityPrincipalAggregate
    {
        /// <summary>
        /// Writes null into the passed user's own User object, so the caller's instance loses its
        /// password too. Both user and user.User must be non-null.
        /// </summary>
        public SecurityPrincipalAggregate(BDSecurityToken token, UserAggregate user)
        {
            // Don't share the tremendously sensitive information in the public
            // facing API.
            user.User.Password = null;

            User = user;
            Token = token;
        }

        [DataMember]
        public BDSecurityToken Token { get; private set; }

        [DataMember]
        public UserAggregate User { get; private set; }
    }
}
