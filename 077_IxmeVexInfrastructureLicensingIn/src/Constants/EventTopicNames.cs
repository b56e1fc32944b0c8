namespace IxmeVex.Infrastructure.Licensing.Interface.Constants
{
    /// <summary>
    /// EventTopic names should be specified by constants similar to these.
    /// </summary>
    public class EventTopicNames
    {
        /// <summary>
        /// Event topic URI for licensing events.
        /// </summary>
        public const string LicensingEventReported = "event://IxmeVex.Infrastructure.Licensing.Interface.Constants.EventTopicNames.LicensingEventReported";

        /// <summary>
        /// Event topic URI for requesting services to report on their status.
        /// </summary>
        public const string ServiceStatusCheck = "event://IxmeVex.Infrastructure.Licensing.Interface.Constants.EventTopicNames.ServiceStatusCheck";
    }
}
