using System;

namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// ObjectNames provides default constants for object names that are
    /// used in container configurations.
    /// </summary>
    public class ObjectNames
    {
        /// <summary>
        /// Object name for the EventBroker.
        /// </summary>
        public const string EventBroker = "eventBroker";
    }
}
