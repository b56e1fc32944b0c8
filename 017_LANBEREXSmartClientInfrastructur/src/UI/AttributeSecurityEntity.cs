/*
 * Settable data holder for ISecurityEntity that keeps a name, a security GUID and group
 * memberships, with no validation or defaults.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Module.UI
{

    public class AttributeSecurityEntity : ISecurityEntity
    {
        #region ISecurityEntity Members

        public string Name { get; set; }

        public Guid SecurityGuid { get; set; }

        public ICollection<GroupMembership> MemberOf { get; set; }

        #endregion
    }
}
