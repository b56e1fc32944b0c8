using System;
using System.Linq;
using System.Text;

using System.Runtime.Remoting;
using log4net;
using CMS.Config;

namespace CMS.Business.Util
{
    public class SessionResolver
    {        
        private static ILog Log;
        public const string DOMAIN_CONFIG_KEY = "cms.domain";
        public const string HOSTNAME_CONFIG_KEY = "cms.hostname";

        [ConfigKey("cms.port", defaultValue = "true")]
        public const string PORT_CONFIG_KEY = "cms.port";
        public const string OFFLINE_PORT_CONFIG_KEY = "cms.offlineport";

        static SessionResolver()
        {
            Log = log4net.LogManager.GetLogger(typeof(SessionResolver)); 
        }

        #region public static methods

        /// <summary>
        /// Returns an instance of the object which implements the specified type, for the said
        /// session name.
        /// </summary>
        /// <param name="sessionName"></param>
        /// <returns></returns>
        public static T Resolve<T>(string sessionName)
        {
            // Uses the same lookup as Resolve(Type, string) and casts the proxy to T.
            return (T)Resolve(typeof(T), sessionName);
        }

        /// <summary>
        /// Returns an instance of the object which implements the specified type, for the said
        /// session name.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sessionName"></param>
        /// <returns></returns>
        public static object Resolve(Type type, string sessionName)
        {
            StringBuilder buffer = new StringBuilder();

            if (SessionTable.Instance.Table.ContainsKey(sessionName))
            {
                buffer.Append(SessionTable.Instance.Table[sessionName]);
            }
            else
            {
                buffer.Append("tcp://");
                buffer.Append(CMSConfigurationSettings.AppSettings[HOSTNAME_CONFIG_KEY]);
                buffer.Append(":");
                buffer.Append(CMSConfigurationSettings.AppSettings[PORT_CONFIG_KEY]);
                buffer.Append("/");
                buffer.Append(CMSConfigurationSettings.AppSettings[DOMAIN_CONFIG_KEY]);
                buffer.Append(".");
                buffer.Append(sessionName);
            }
            // Activator.GetObject only creates a proxy. No connection is made until the first
            // remote call, so an unreachable service fails there rather than here.
            return Activator.GetObject(type, buffer.ToString());
        }

        /// <summary>
        /// Returns an instance of the object which implements the specified type, for the said
        /// session name. Uses localhost and the configured offline port.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sessionName"></param>
        /// <returns></returns>
        public static object ResolveLocal(Type type, string sessionName)
        {
            // Always targets this machine on cms.offlineport and ignores the session table.
            StringBuilder buffer = new StringBuilder();
            buffer.Append("tcp://localhost");
            buffer.Append(":");
            buffer.Append(CMSConfigurationSettings.AppSettings[OFFLINE_PORT_CONFIG_KEY]);
            buffer.Append("/");
            buffer.Append(CMSConfigurationSettings.AppSettings[DOMAIN_CONFIG_KEY]);
            buffer.Append(".");
            buffer.Append(sessionName);

            return Activator.GetObject(type, buffer.ToString());
        }
        /// <summary>
        /// Returns an instance of the object which implements the specified type, for the said
        /// session name. 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sessionName"></param>
        /// <returns></returns>
        public static object Resolve(Type type, string hostName, string portNumber, string sessionName)
        {
            // Bypasses the session table; only the domain comes from config.
            StringBuilder buffer = new StringBuilder();
            buffer.Append("tcp://");
            buffer.Append(hostName);
            buffer.Append(":");
            buffer.Append(portNumber);
            buffer.Append("/");
            buffer.Append(CMSConfigurationSettings.AppSettings[DOMAIN_CONFIG_KEY]);
            buffer.Append(".");
            buffer.Append(sessionName);
            return Activator.GetObject(type, buffer.ToString());
        }

        /// <summary>
        /// Pings a session object, looking for a reply wihthin the stipulated time out period.
        /// It is a simple "I am alive message"
        /// </summary>
        /// <param name="sessionName"></param>
        /// <returns></returns>
        public static bool PingSession(string sessionName)
        {
            // Any exception, whether from the master lookup, the proxy or the call itself, yields
            // false instead of propagating.
            try
            {
                Business.Process.IPing pingObj = (Business.Process.IPing)Resolve(typeof(Business.Process.IPing), sessionName);
                return pingObj.Ping();
            }
            catch (Exception)
            {                
              return false;
            }
        }

        /// <summary>
        /// Registers the service type and then publishes it on the network
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="objectUri"></param>
        /// <param name="activationMode"></param>
        /// <returns></returns>
        public static bool RegisterAndPublish(Type serviceType, string objectUri, WellKnownObjectMode activationMode)
        {            
            // Registration errors propagate. True is returned whenever no exception is thrown.
            RemotingConfiguration.RegisterWellKnownServiceType(serviceType, objectUri, activationMode);
           
            return true;
        }
        #endregion
    }
}
