/*
 * Event data for a committed role change: the updated role aggregates keyed by string, and the
 * long IDs of deleted roles.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.Infrastructure.Security.DataTypes
{
    [DataContract]
    public class RolesCommittedEventArgs : EventArgs
    {
        [DataMember]
        public IDictionary<string, RoleAggregate> Updated { get; set; }

        [DataMember]
        public IList<long> Deleted { get; set; }
    }
}
