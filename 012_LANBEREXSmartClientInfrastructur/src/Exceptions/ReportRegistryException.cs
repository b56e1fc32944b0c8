/*
 * Derives from ApplicationException rather than Exception, so a catch of ApplicationException also
 * catches it; it has the standard message, inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Exceptions
{
    [Serializable]
    public class ReportRegistryException : ApplicationException
    {
        public ReportRegistryException() { }
        public ReportRegistryException(string message) : base(message) { }
        public ReportRegistryException(string message, Exception inner) : base(message, inner) { }
        protected ReportRegistryException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
