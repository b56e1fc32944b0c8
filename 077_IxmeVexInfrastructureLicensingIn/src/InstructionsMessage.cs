using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Message provided by the license server to the license clients as instructions. 
    /// </summary>
    [DataContract]
    public class InstructionsMessage
    {
        
        /// <summary>
        /// Gets or sets how far in the future (in seconds) the instructions are scheduled to start.
        /// </summary>
        [DataMember]
        public int? FutureIntervalInSecs { get; set; }
        
        /// <summary>
        /// Gets true to instruct client to refresh license.
        /// </summary>
        [DataMember]
        public bool RefreshLicense { get; set; }

        /// <summary>
        /// Gets or sets whether to restart.
        /// </summary>
        [DataMember]
        public RestartInstruction Restart { get; set; }

    }


    /// <summary>
    /// Details of the restart instructions.
    /// </summary>
    [DataContract]
    public class RestartInstruction
    {
        /// <summary>
        /// Gets or sets date/time to restart the service.
        /// </summary>
        [DataMember]
        public DateTime? When { get; set; }

    }
}
