/*
 * Exception with the standard empty, message and inner-exception constructors, marked Serializable
 * and restored through its protected SerializationInfo constructor.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    [Serializable]
    public class FormatProviderException : Exception
    {
        public FormatProviderException() { }
        public FormatProviderException(string message) : base(message) { }
        public FormatProviderException(string message, Exception inner) : base(message, inner) { }
        protected FormatProviderException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
