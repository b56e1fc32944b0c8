/*
 * Service fault that wraps a SecurityException, keeping its message and the failing permission's
 * text as a data member.
 */
using System.Runtime.Serialization;
using System.Security;
using LANBEREX.Infrastructure.Interface.Exceptions;

namespace LANBEREX.Infrastructure.Security
{
    [DataContract]
    public class ServiceSecurityFault : ServiceFault
    {
        public ServiceSecurityFault(SecurityException ex) : base(ex.Message, ex)
        {
            // Left null when the exception names no failed permission.
            if (ex.FirstPermissionThatFailed != null)
                _firstFailed = ex.FirstPermissionThatFailed.ToString();
        }
        [DataMember] private string _firstFailed;
        public string FirstFailedPermission { get { return _firstFailed; } }
    }
}
