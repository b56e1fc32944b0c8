/*
 * Service name constants. Most values take the form version/name, such as 3.2.9/profile. Members
 * ending in 1 name the same service under another version prefix, for example ProfileService1 with
 * 2.1.1 and AuthenticationService1 with 3.1.0. SelbeRaService and ConsoleService carry no version
 * prefix at all.
 */
namespace LANBEREX.Infrastructure.Interface.Constants
{
    public class ServiceNames
    {
        public const string SelbeRaService = "SelbeRa";
        public const string ProfileService = "3.2.9/profile";
        public const string ProfileService1 = "2.1.1/profile";
        public const string AuthenticationService = "3.2.9/authentication";
        public const string AuthenticationService1 = "3.1.0/authentication";
        public const string ConfigurationSerivce = "3.2.9/configuration";
        public const string SystemMonitoringService = "3.2.9/systemmonitor";
        public const string ConfigurationSerivce1 = "2.1.1/configuration";
        public const string ReportService = "2.1.1/report";
        public const string BusinessCoreService = "3.2.9/business-core";
        public const string BusinessCoreService1 = "2.1.1/business-core";
        /// <summary>
        /// The two endpoint-registry entries differ only in their prefix, 3.2.8 and 3.2.4.
        /// </summary>
        public const string EndPointRegistryService = "3.2.8/endpoint-registry";
        public const string EndPointRegistryService1 = "3.2.4/endpoint-registry";
        public const string RemoteLoggingService = "3.2.7/remotelogging";
        public const string ConsoleService = "console";
        /// <summary>
        /// Messaging service
        /// </summary>
        public const string MessagingService = "5.3/messaging";

        /// <summary>
        /// Storage service
        /// </summary>
        public const string StorageService = "3.2.9/storage";

        /// <summary>
        /// Number Fountian
        /// </summary>
        public const string NumberFountain = "4.0/numberfountain";
        public const string MetricsService = "5.4/metrics";
    }
}
