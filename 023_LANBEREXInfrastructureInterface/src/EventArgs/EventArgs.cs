/*
 * Generic traceable event data wrapping one read-only Data value. Without an explicit event ID a
 * new Guid is made; otherwise the given ID goes to the base.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.EventArgs
{
    [DataContract]
    public class EventArgs<T> : TraceableEventArgs
    {
        [DataMember]
        private T _data;

        private EventArgs() { }

        public EventArgs(T data)
            : this(data, Guid.NewGuid())
        {
        }

        public EventArgs(T data, Guid eventId)
            : base(eventId)
        {
            _data = data;
        }

        public T Data { get { return _data; } }
    }
}
