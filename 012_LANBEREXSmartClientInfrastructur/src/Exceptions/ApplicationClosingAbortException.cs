/*
 * Exception with the usual message and inner-exception constructors; it is marked Serializable,
 * and the protected constructor rebuilds its state from SerializationInfo during deserialization.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Exceptions
{
    [Serializable]
    public class ApplicationClosingAbortException : Exception
    {
        public ApplicationClosingAbortException() { }
        public ApplicationClosingAbortException(string message) : base(message) { }
        public ApplicationClosingAbortException(string message, Exception inner) : base(message, inner) { }
        protected ApplicationClosingAbortException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
