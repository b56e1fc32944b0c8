/*
 * Exception offering the standard empty, message and message-with-inner constructors; being
 * Serializable, it also has the protected constructor that restores it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Exceptions
{
    [Serializable]
    public class OfflineInvocationException : Exception
    {
        public OfflineInvocationException() { }
        public OfflineInvocationException(string message) : base(message) { }
        public OfflineInvocationException(string message, Exception inner) : base(message, inner) { }
        protected OfflineInvocationException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
