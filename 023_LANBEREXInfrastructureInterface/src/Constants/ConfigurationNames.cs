namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Configuration section names. They are looked up by exact string, so renaming one breaks
    /// stored settings.
    /// </summary>
    public class ConfigurationNames
    {
        /// <summary>
        /// Service-level Configuration
        /// </summary>
        public const string ServiceConfig = "ServiceConfig";
        /// <summary>
        /// Client-side Authentication Cache Configuration
        /// </summary>
        public const string AuthenticationCache = "AuthenticationCache";
        /// <summary>
        /// Polling Timer Interval Settings
        /// </summary>
        public const string PollingTimerSettings = "PollingTimerSettings";
        /// <summary>
        /// Main Global MFA Configuration
        /// </summary>
        public const string GlobalMFASettings = "GlobalMFASettings";
        /// <summary>
        /// SMTP SSL Settings
        /// </summary>
        public const string SMTPSettings = "SMTPSettings";
        /// <summary>
        /// The section name for metrics settings.
        /// </summary>
        public const string MetricsSettings = "MetricsSettings";
    }
}
