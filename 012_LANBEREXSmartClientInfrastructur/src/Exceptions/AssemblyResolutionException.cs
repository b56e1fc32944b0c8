using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when resolving an assembly.
    /// </summary>
    [Serializable]
    public class AssemblyResolutionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the AssemblyResolutionException class.
        /// </summary>
        public AssemblyResolutionException() { }
        /// <summary>
        /// Initializes a new instance of the AssemblyResolutionException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public AssemblyResolutionException(string message) : base(message) { }
        /// <summary>
        /// Initializes a new instance of the AssemblyResolutionException class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public AssemblyResolutionException(string message, Exception inner) : base(message, inner) { }

    }
}
