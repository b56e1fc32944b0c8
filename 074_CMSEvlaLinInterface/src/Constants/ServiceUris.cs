/*
 * Holds the relative service path used to reach the event broker.
 */
namespace CMS.EvlaLin.Interface.Constants
{
    public static class ServiceUris
    {
        public const string EventBrokerServiceUri = "ixmevex/services/event-broker";
    }
}
