using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// DataContract for an instance of <code>LogEventResult</code>
    /// </summary>
    [DataContract]
    public class LogEventResult
    {
        /// <summary>
        /// Gets or sets the total number of records.
        /// </summary>
        [DataMember]
        public long TotalCount { get; set; }

        /// <summary>
        /// Gets or sets the paged list of log events.
        /// </summary>
        [DataMember]
        public IList<LogEventData> LogEvents { get; set; }

    }
}
