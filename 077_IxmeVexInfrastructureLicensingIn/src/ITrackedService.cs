using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Handles tracked messages and provides summarisations,
    /// </summary>
    public interface ITrackedService
    {
        /// <summary>
        /// Summarise messages between the given dates.
        /// </summary>
        /// <param name="from">from date</param>
        /// <param name="to">to date</param>
        /// <param name="message">the message</param>
        /// <returns>true if message added to the list.</returns>
        bool Summarise(DateTime from, DateTime to, out TrackedServiceMessage message);

        /// <summary>
        /// Gets the service name.
        /// </summary>
        string ServiceName { get; }

        

    }

    /// <summary>
    /// Message summary.
    /// </summary>
    [DataContract]
    public class TrackedServiceMessage
    {

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        public string Message { get; set;  }

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        public IList<TrackedServiceAttachment> Attachments { get; set; }

    }

    /// <summary>
    /// Attachment.
    /// </summary>
    [DataContract]
    public class TrackedServiceAttachment
    {

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the mime content type.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        public Stream Content { get; set; }

    }

}
