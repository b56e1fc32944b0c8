using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.EventArgs
{
    /// <summary>
    /// Provides information for object events.
    /// </summary>
    [DataContract]
    public class ChangedEventArgs<T> : TraceableEventArgs
    {
        /// <summary>
        /// The data members are fields, because the read-only properties have no setters for the
        /// serializer to use.
        /// </summary>
        [DataMember]
        private T _entity;

        [DataMember]
        private ChangedEventType _changeType;

        /// <summary>
        /// Creates a new instance of the ChangedEventArgs class with no data. Used to indicate a generic "reset" event.
        /// </summary>
        public ChangedEventArgs()
            : this(ChangedEventType.Reset, default(T))
        {
        }

        /// <summary>
        /// Creates a new instance of the ChangedEventArgs with a type and related object.
        /// </summary>
        public ChangedEventArgs(ChangedEventType changeType, T entity)
            : this(changeType, entity, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Creates a new instance of the ChangedEventArgs with a type and related object.
        /// </summary>
        public ChangedEventArgs(ChangedEventType changeType, T entity, Guid eventId)
            : base(eventId)
        {
            _changeType = changeType;
            _entity = entity;
        }

        /// <summary>
        /// Gets the SecurityPrinciple that this event is for.
        /// </summary>
        public T Entity
        {
            get { return _entity; }
        }

        /// <summary>
        /// Gets the type of change for this event.
        /// </summary>
        public ChangedEventType ChangeType
        {
            get { return _changeType; }
        }
    }
}
