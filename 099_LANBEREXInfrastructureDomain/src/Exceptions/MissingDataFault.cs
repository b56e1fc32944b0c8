namespace LANBEREX.Infrastructure.Domain.Exceptions
{
    using LANBEREX.Infrastructure.Interface.Exceptions;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception raised after querying for an expected integration entity that was deleted since being selected
    /// </summary>
    [DataContract]
    public class MissingDataFault : ApplicationFault
    {
        /// <summary>
        /// The message is built from both values, e.g. ("Payment", 42) gives "The Payment with ID
        /// 42 no longer exists."
        /// </summary>
        public MissingDataFault(string entity, Object id) : base(string.Format("The {0} with ID {1} no longer exists.", entity, id)) { }
        /// <summary>
        /// Passes a caller-supplied message through unchanged.
        /// </summary>
        public MissingDataFault(string message) : base(message) { }
    }
}
