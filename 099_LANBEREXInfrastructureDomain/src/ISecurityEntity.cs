/*
 * Exposes a read-only name, a settable security Guid and a settable collection of group
 * memberships.
 */
using System;
using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Domain
{
    public interface ISecurityEntity
    {
        string Name { get; }
        Guid SecurityGuid { get; set; }
        ICollection<GroupMembership> MemberOf { get; set; }
    }
}
