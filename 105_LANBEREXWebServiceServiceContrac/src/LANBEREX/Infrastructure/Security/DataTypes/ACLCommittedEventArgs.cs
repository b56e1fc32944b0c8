/*
 * Event data for a committed ACL change: the updated ACL aggregates and the GUIDs of deleted
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.Infrastructure.Security.DataTypes
{
    [DataContract]
    public class ACLCommittedEventArgs : EventArgs
    {
        [DataMember]
        public IList<ResourceACLAggregate> Updated { get; set; }

        [DataMember]
        public IList<Guid> Deleted { get; set; }
    }
}
