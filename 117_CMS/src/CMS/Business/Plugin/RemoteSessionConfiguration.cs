/*
 * Holds the remoting settings of one session: its name, its well-known object mode, which is
 * Singleton until set, and an object URI derived from them.
 */
using System.Runtime.Remoting;
using System.Text;
using CMS.Config;

namespace CMS.Business.Plugin
{
    /// <summary>
    /// Remoting configuration of a session
    /// </summary>
    public class RemoteSessionConfiguration : IRemoteSessionConfiguration
    {
        protected string sessionName = string.Empty;
        protected WellKnownObjectMode activationType = WellKnownObjectMode.Singleton;

        public RemoteSessionConfiguration()
        {
        }

        /// <summary>
        /// The object uri, made of the configured domain and the session name
        /// </summary>
        public string ObjectUri
        {
            get
            {
                // Built on every read from the cms.domain setting, a period and the session name;
                // with a domain app and session Case this gives app.Case, and while the name is
                // still empty the URI ends in the period.
                StringBuilder sb = new StringBuilder();
                sb.Append(CMSConfigurationSettings.AppSettings["cms.domain"]);
                sb.Append(".");
                sb.Append(SessionName);
                return sb.ToString();
            }
        }

        public WellKnownObjectMode ActivationType
        {
            get { return activationType; }
            set { activationType = value; }
        }

        public string SessionName
        {
            get { return sessionName; }
            set { sessionName = value; }
        }
    }
}
