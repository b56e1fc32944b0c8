/*
 * Event arguments for a committed matter change: ChangedEventArgs over the simple matter
 * aggregate, plus a list of property changes.
 */
namespace LANBEREX.WebService.ServiceContracts.BusinessCore.Events
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.DataTypes;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.Infrastructure.Interface.EventArgs;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    #region class MatterCommittedEventArgs
    [DataContract]
        public class MatterCommittedEventArgs : ChangedEventArgs<MatterSimpleAggregate>
        {
            /// <summary>
            /// Without an explicit id, Guid.NewGuid gives each instance a fresh event id; the
            /// second constructor accepts a known one.
            /// </summary>
            public MatterCommittedEventArgs(ChangedEventType type, MatterSimpleAggregate entity) : this(type,entity,Guid.NewGuid()) { }
            public MatterCommittedEventArgs(ChangedEventType type, MatterSimpleAggregate entity,Guid eventId) : base(type, entity, eventId) { }

            /// <summary>
            /// No DataMember attribute, so DataContractSerializer leaves Changes out of the
            /// serialized contract.
            /// </summary>
            public IList<PropertyChange> Changes { get; set; }
        }
    #endregion
}
