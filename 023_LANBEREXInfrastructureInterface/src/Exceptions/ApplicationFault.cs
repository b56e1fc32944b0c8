/*
 * A data contract fault carrying a message. When an inner exception is given, Details holds its
 * ToString text, which includes type, message and stack trace; otherwise Details stays null.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Exceptions
{
    [DataContract]
    public class ApplicationFault
    {
        [DataMember]
        public string Message { get; private set; }

        [DataMember]
        public string Details { get; private set; }
        
        public ApplicationFault() : this(null)
        {}

        public ApplicationFault(string message) : this(message, null)
        {}

        public ApplicationFault(string message, Exception inner)
        {
            Message = message;
            if (inner != null)
                Details = inner.ToString();
        }
    }
}
