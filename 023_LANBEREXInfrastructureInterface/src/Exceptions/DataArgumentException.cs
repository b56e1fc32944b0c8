using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Exceptions
{
    /// <summary>
    /// Indicates an operation could not be completed due to an exception being thrown by a service
    /// </summary>
    [DataContract]
    public class DataArgumentException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data in context when the exception was thrown</param>
        /// <param name="exception">The exception</param>
        public DataArgumentException(Object data, Exception exception)
        {
            Data = data;
            Exception = exception;
        }
        
        /// <summary>
        /// The data in context when the exception was thrown
        /// </summary>
        [DataMember]
        public Object Data { get; private set; }

        /// <summary>
        /// The exception
        /// </summary>
        [DataMember]
        public Exception Exception { get; private set; }
    }
}
