/*
 * Exposes a resource's read-only name plus a settable ResourceACL and nullable ACLGuid.
 */
using System;

namespace LANBEREX.Infrastructure.Domain
{
    public interface IAccessControlledResource
    {
        string ResourceName { get; }
        ResourceACL ACL { get; set; }
        Guid? ACLGuid { get; set; }
    }
}
