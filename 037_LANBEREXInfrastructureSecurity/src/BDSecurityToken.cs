/*
 * Wraps a token string as an Enterprise Library IToken, either built from a Guid's string form or
 * taken as given. The KnownType entry lets data contract serialization carry the impersonated
 * subtype.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Security;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Security
{
    [DataContract]
    [KnownType(typeof(BDImpersonatedSecurityToken))]
    public class BDSecurityToken : IToken
    {
        [DataMember] private string tokenValue;

        public BDSecurityToken(Guid id)
        {
            tokenValue = id.ToString();
        }

        public BDSecurityToken(string id)
        {
            tokenValue = id;
        }

        /// <summary>
        /// Single shared instance, created once when the type initialises and reused by every
        /// caller.
        /// </summary>
        private static BDSecurityToken _unauthenticated = new BDSecurityToken(Guid.Empty);
        public static BDSecurityToken Unauthenticated { get { return _unauthenticated; } }

        #region IToken Members
        public string Value { get { return tokenValue; } }
        #endregion
    }
}
