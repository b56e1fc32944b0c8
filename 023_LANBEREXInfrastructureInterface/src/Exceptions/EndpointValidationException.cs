using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Exceptions
{
    /// <summary>
    /// The exception that is thrown when a method receives arguments from a caller that are valid
    /// .NET. types, but are outside the range of values for the method.
    /// </summary>
    [Serializable]
    public class EndpointValidationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointValidationException"/> class.
        /// </summary>
        public EndpointValidationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointValidationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public EndpointValidationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointValidationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public EndpointValidationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointValidationException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected EndpointValidationException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }    
}
