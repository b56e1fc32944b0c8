using System;
using System.Globalization;
using CMS.Config;
using CMS.Business.Util;

namespace VallaVel
{
    /// <summary>
    /// The Following keys are shared between the server, client and faxserver
    /// They are defined in VallaVel
    /// </summary>
    public class CMSSharedClientServerLibConfigKeys
    {
        public CMSSharedClientServerLibConfigKeys()
        {
        }

        /// <summary>
        /// default caching configuration
        /// </summary>

        public const string CACHE_TTLSTART = "cms.cache.ttl.sec.";
        /// <summary>
        /// Default time-to-live in seconds, so 3600 is one hour. CACHE_TTLSTART is a key prefix
        /// that a cache name is appended to.
        /// </summary>
        public const int CACHE_TTLSTART_VALUE = 3600;

        /// <summary>
        /// Should remoting objref be sent in streams or out of the box
        /// </summary>
        public const string REMOTING_CUSTOM_OBJ_REF = "cms.remoting.customobjref";
        public const bool REMOTING_CUSTOM_OBJ_REF_DEFAULT = true;

        // Date time format
        /// <summary>
        /// The DateTimeFormat string used for this Locale/TimeZone
        /// </summary>
        public const string CMS_DATETIME_FORMAT = "cms.datetime.format";
        /// <summary>
        /// Not const because it is read from the culture of the process when the class first loads,
        /// so two machines with different cultures get different defaults.
        /// </summary>
        public static string CMS_DATETIME_FORMAT_DEFAULT = CultureInfo.CurrentCulture.Name;

        // Promethius metrics server
        public const string METRICS_ENABLED = "cms.metrics.enabled";
        public const bool METRICS_ENABLED_DEFAULT = false;
        public const string METRICS_PORT = "cms.metrics.port";
        /// <summary>
        /// The same default port that MetricsService falls back to when cms.metrics.port is not
        /// set; change both together.
        /// </summary>
        public const int METRICS_PORT_DEFAULT = 9092;
    }
}
