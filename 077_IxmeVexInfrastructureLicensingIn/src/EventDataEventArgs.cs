using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{

    /// <summary>
    /// Event Arguments for an instance of <code>EventDataEventArgs</code>
    /// </summary>
    [DataContract] 
    public class EventDataEventArgs : EventArgs
    {

        /// <summary>
        /// Gets or sets the SiteID associated with the current operation.
        /// </summary>
        [DataMember]
        public Guid SiteID { get; set; }

        /// <summary>
        /// Gets or sets the name of the Service associated with the current operation.
        /// </summary>
        [DataMember]
        public string ServiceName { get; set; }

        /// <summary>
        /// Gets or sets the category of the evet message.
        /// </summary>
        [DataMember]
        public string CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the message associated with the event.
        /// </summary>
        [DataMember]
        public string Message { get; set; }


        /// <summary>
        /// Gets or sets the data associated with this License Message.
        /// </summary>
        [DataMember]
        public string Data { get; set; }

    }
}
