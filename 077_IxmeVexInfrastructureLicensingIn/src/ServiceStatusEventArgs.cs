using System;
using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Licensing.Interface
{

    /// <summary>
    /// Event Arguments for an instance of <code>ServiceStatusEventArgs</code>
    /// </summary>
    public class ServiceStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs a new instance of <code>ServiceStatusEventArgs</code>
        /// </summary>
        public ServiceStatusEventArgs()
        {
            // Data starts empty and is never null, so Add can be called straight away.
            Data = new Dictionary<string, Dictionary<string, string>>();
        }

        /// <summary>
        /// Gets the data associated with the status report containing a dictionary of modules or services
        /// each with key-value pairs.
        /// </summary>
        public IDictionary<string, Dictionary<string, string>> Data { get; private set; }

        /// <summary>
        /// Adds a module's status and optionally key-value pairs to the service status event.
        /// </summary>
        /// <param name="moduleName">name of module</param>
        /// <param name="data">key-value pairs to provide context for the module's service</param>
        public void Add(string moduleName, IDictionary<string, string> data)
        {
            // The dictionary is copied, so later changes by the caller do not alter the report.
            // Adding the same module name again replaces the earlier entry. A null data argument
            // makes the Dictionary constructor throw.
            Data[moduleName] = new Dictionary<string, string>(data);
        }
    }
}
