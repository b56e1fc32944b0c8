using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Configuration
{
    [DataContract]
    public class PollingTimerConfig : BaseConfig
    {
        /// <summary>
        /// The number of seconds the subscriber inspector should wait before polling the server for events.
        /// </summary>
        [DataMember]
        public Int32 EventPollingIntervalSeconds { get; set; }

        /// <summary>
        /// Starts the polling interval at 30 seconds, so a deserialized or new instance has a
        /// usable value before any configuration is applied.
        /// </summary>
        public PollingTimerConfig() {
            EventPollingIntervalSeconds = 30;
        }
    }
}
