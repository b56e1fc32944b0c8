using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Config;
using CMS.Business.Process;
using System;

namespace CMS.Business.Util
{
    /// <summary>
    /// This class retrieves the hostname and port number of each of the registered sessions from
    /// Master Process Manager 
    /// </summary>
    public class SessionTable
    {
        static private SessionTable _instance;

        /// <summary>
        /// The underlying session table representation.
        /// This is a key-value dictionary, where the keys are the session
        /// names, and the values represent the full address of the session.
        /// </summary>
        private Dictionary<string, string> _sessionTable = null;

        //Making this constructor private to prevent object initialization from outside
        private SessionTable()
        {
        }

        /// <summary>
        /// Singleton Instance.
        /// </summary>
        public static SessionTable Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SessionTable();
                return _instance;
            }
        }

        /// <summary>
        /// Session table
        /// </summary>
        public Dictionary<string, string> Table
        {
            get
            {
                // Built once, on first read, through a remote call to the master process. Later
                // reads reuse it until the setter replaces it, and assigning null forces a rebuild
                // on the next read.
                if (_sessionTable == null)
                {
                    ///Initialize the session table by letting Master Process Manager 
                    ///give us the list of active sessions.
                    string masterProcHost = CMSConfigurationSettings.GetConfigString("cms.masterprocess.host", string.Empty);
                    string masterProcPort = CMSConfigurationSettings.GetConfigString("cms.masterprocess.port", string.Empty);

                    // With no master host configured, the master is assumed to listen on this
                    // process's own cms.hostname and cms.port.
                    if(string.IsNullOrEmpty(masterProcHost))
                    {
                      masterProcHost = CMSConfigurationSettings.GetConfigString("cms.hostname", string.Empty);
                      masterProcPort = CMSConfigurationSettings.GetConfigString("cms.port", string.Empty);
                    }

                    if(CMSLogger.Logger.IsDebugEnabled)
                    {
                         CMSLogger.Logger.Debug(string.Format("Session Resolver Host {0} Port {1}", 
                                                              masterProcHost, masterProcPort));
                    }

                    StringBuilder buffer = new StringBuilder();
                    buffer.Append("tcp://");
                    buffer.Append(masterProcHost);
                    buffer.Append(":");
                    buffer.Append(masterProcPort);
                    buffer.Append("/");
                    buffer.Append(CMSConfigurationSettings.AppSettings["cms.domain"]);
                    buffer.Append(".");
                    buffer.Append(ProcessConstants.MASTER_PROCESS_MGT_SESSION);

                    IMasterProcessMgmtSession masterProcessManager = (IMasterProcessMgmtSession)Activator.GetObject
                          (typeof(IMasterProcessMgmtSession), buffer.ToString());

                    // A null reply becomes an empty table, so every resolve falls back to
                    // addresses built from config. While the master does not answer, the addresses
                    // come from config too, and the table is asked for again on the next read.
                    try
                    {
                        _sessionTable = masterProcessManager.GetRegisteredServices();
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Warn("The master process does not answer: " + ex.Message);
                        return new Dictionary<string, string>();
                    }
                    if (_sessionTable == null)
                    {
                        _sessionTable = new Dictionary<string, string>();
                    }

                    // Override hostname:port with what's in the config.
                    _sessionTable = _sessionTable.ToDictionary(kv => kv.Key, kv =>
                    {
                        UriBuilder uri = new UriBuilder(kv.Value);
                        uri.Host = masterProcHost;
                        uri.Port = Int32.Parse(masterProcPort);

                        return uri.ToString();
                    });

                    CMSLogger.Logger.Debug(string.Format("Session Resolver successfully initialised with {0} services", _sessionTable.Count));
                }

                return _sessionTable;
            }
            set
            {
                _sessionTable = value;
            }
        }
    }
}
