using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Represents service faults.
    /// </summary>
    [DataContract]
    public class LicensingFault : ServiceFault
    {

        /// <summary>
        /// Constructs a new fault wth the given message..
        /// </summary>
        /// <param name="message">the error message</param>
        public LicensingFault(string message) : base(message)
        {
        }

    }
}
