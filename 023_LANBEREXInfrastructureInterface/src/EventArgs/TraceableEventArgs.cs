using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.EventArgs
{
    /// <summary>
    /// The base event arg class used by topics. This class should be used for all argument
    /// classes passed to the EventBroker when publishing to a topic. This allows subscribers
    /// to "tunnel" up to or down levels in the message chain.
    /// <para>
    /// The <see cref="EventID"/> is used to provew traceability for an event as it is passed
    /// between machine boundaries. This allows for end-to-end integration testing to 
    /// make sure that events are throw the distributed event broker correctly, and have the
    /// expected effect on the system.
    /// </para>
    /// </summary>
    [DataContract]
    public class TraceableEventArgs : System.EventArgs
    {
        [DataMember]
        private Guid _eventId;

        public TraceableEventArgs() : this (Guid.NewGuid())
        {
        }

        public TraceableEventArgs(Guid eventId)
        {
            _eventId = eventId;
        }

        /// <summary>
        /// The guid used to identify the event
        /// </summary>
        public Guid EventID
        {
            get { return _eventId; }
        }
    }
}
