/*
 * Event arguments for a committed client change: ChangedEventArgs over the simple client
 * aggregate, plus a list of property changes.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.Events
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    #region class ClientCommittedEventArgs
    [DataContract]
        public class ClientCommittedEventArgs : ChangedEventArgs<ClientSimpleAggregate>
        {
            /// <summary>
            /// Without an explicit id, Guid.NewGuid gives each instance a fresh event id; the
            /// second constructor accepts a known one.
            /// </summary>
            public ClientCommittedEventArgs(ChangedEventType type, ClientSimpleAggregate entity) : this(type,entity,Guid.NewGuid()) { }
            public ClientCommittedEventArgs(ChangedEventType type, ClientSimpleAggregate entity,Guid eventId) : base(type, entity, eventId) { }

            /// <summary>
            /// No DataMember attribute, so DataContractSerializer leaves Changes out of the
            /// serialized contract.
            /// </summary>
            public IList<PropertyChange> Changes { get; set; }
        }
    #endregion
}
