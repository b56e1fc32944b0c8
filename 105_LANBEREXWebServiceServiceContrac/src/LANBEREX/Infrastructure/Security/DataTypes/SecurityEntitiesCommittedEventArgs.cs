/*
 * Event data for a committed security-entity change: the updated security-entity aggregates and
 * the GUIDs of deleted ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.Infrastructure.Security.DataTypes
{
    [DataContract]
    public class SecurityEntitiesCommittedEventArgs : EventArgs
    {
        [DataMember]
        public IList<SecurityEntityAggregate> Updated { get; set; }

        [DataMember]
        public IList<Guid> Deleted { get; set; }
    }
}
