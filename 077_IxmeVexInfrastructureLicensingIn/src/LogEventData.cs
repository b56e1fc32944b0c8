using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// DataContract for an instance of <code>LogEventData</code>
    /// </summary>
    [DataContract]
    public class LogEventData
    {

        /// <summary>
        /// Gets or sets the sire id.
        /// </summary>
        [DataMember]
        public string SiteId { get; set; }

        /// <summary>
        /// Gets or sets the application name.
        /// </summary>
        [DataMember]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the entry date.
        /// </summary>
        [DataMember]
        public string EntryDate { get; set; }

        /// <summary>
        /// Gets or sets the event severity.
        /// </summary>
        [DataMember]
        public string Severity { get; set; }

        /// <summary>
        /// Gets or sets the logger name.
        /// </summary>
        [DataMember]
        public string LoggerName { get; set; }

        /// <summary>
        /// Gets or sets the event message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the message details, usually contains the exception stack trace.
        /// </summary>
        [DataMember]
        public string Details { get; set; }
        
    }
}
