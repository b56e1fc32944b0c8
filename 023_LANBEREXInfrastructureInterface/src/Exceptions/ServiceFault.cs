/*
 * An abstract fault base for the service layer. Each constructor chains down to ApplicationFault,
 * so Message and Details follow the same rules as there.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Exceptions
{
    /// <summary>
    /// Taxonomy for all service layer faults
    /// </summary>
    [DataContract]
    public abstract class ServiceFault : ApplicationFault
    {
        public ServiceFault() : this(null)
        {}

        public ServiceFault(string message) : this(message, null)
        {}

        public ServiceFault(string message, Exception inner) : base (message, inner)
        {}
    }
}
