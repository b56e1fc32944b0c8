/*
 * BDSecurityToken subtype that marks impersonation; the Guid still becomes the token value.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Security
{
    [DataContract]
    public class BDImpersonatedSecurityToken : BDSecurityToken
    {
        public BDImpersonatedSecurityToken(Guid id) : base(id) { }
    }
}
