using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.EventArgs
{
    /// <summary>
    /// Raised before a change so handlers can inspect it or set Cancel. Cancel is not a data
    /// member, so it never crosses the wire.
    /// </summary>
    [DataContract]
    public class ChangingEventArgs<T> : System.EventArgs
    {  
        /// <summary>
        /// Provides information for object events.
        /// </summary>
        [DataMember]
        private T _existing;

        [DataMember]
        private T _current;

        [DataMember]
        private ChangedEventType _changeType;

        /// <summary>
        /// Creates a new instance of the ChangingEventArgs class.
        /// </summary>
        public ChangingEventArgs()
        {
            _changeType = ChangedEventType.Reset;
        }

        /// <summary>
        /// Creates a new instance of the ChangingEventArgs class for new objects changes.
        /// </summary>
        public ChangingEventArgs(T created)
        {
            _current = created;
            _changeType = ChangedEventType.Created;
        }

        /// <summary>
        /// Creates a new instance of the ChangingEventArgs class for existing objects changes.
        /// </summary>
        public ChangingEventArgs(T existing, T current)
        {
            _existing = existing;
            _current = current;
            // The change type comes from which side is null. When both are null, none of the
            // branches run, so the type stays at the enum's default value.
            if (Current != null && Existing == null)
            {
                _changeType = ChangedEventType.Created;
            }
            else if (Current == null && Existing != null)
            {
                _changeType = ChangedEventType.Deleted;
            }
            else if (Current != null && Existing != null)
            {
                _changeType = ChangedEventType.Updated;
            }
        }

        /// <summary>
        /// Gets the SecurityPrinciple that this event is for.
        /// </summary>
        public T Existing
        {
            get { return _existing; }
        }

        /// <summary>
        /// Gets the SecurityPrinciple that this event is for.
        /// </summary>
        public T Current
        {
            get { return _current; }
        }

        /// <summary>
        /// Gets the type of change for this event.
        /// </summary>
        public ChangedEventType ChangeType
        {
            get { return _changeType; }
        }

        /// <summary>
        /// By setting this property to <c>true</c>, you can cancel any changes from happening.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
