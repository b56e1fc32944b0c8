/*
 * Finds the log plugins once, on first use, and keeps that list for the life of the session
 * object, so plugins that appear later are not seen. Every call resolves its plugin by log name
 * through Plugin. Reads also go through ReadablePlugin, which checks the user's roles; when access
 * is refused, a read yields an empty list or an empty page with total 0 rather than an error.
 * Writes need no role check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CMS.Business;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Logging.DB
{
    /// <summary>
    /// Server session "DBLoggingMgmtSession": the database logs are the IDBLoggingPlugin plugins
    /// found beside the server; each call is handed to the plugin whose log has the given name,
    /// and entries are read only by users holding one of its SupportedRoles. A message for a log
    /// that no plugin serves is written to the server log.
    /// </summary>
    public class DBLoggingMgmtSession : AMgmtSession, IDBLoggingMmgtSession
    {
        /// <summary>
        /// Null until Plugins first loads it; it stays set afterwards.
        /// </summary>
        private List<IDBLoggingPlugin> plugins = null;

        public override string Name { get { return "DBLoggingMgmtSession"; } }

        private List<IDBLoggingPlugin> Plugins
        {
            get
            {
                if (plugins == null)
                {
                    PluginManager<IDBLoggingPlugin> manager = new PluginManager<IDBLoggingPlugin>();
                    manager.PluginType = typeof(IDBLoggingPlugin);
                    plugins = manager.GetPlugins();
                }
                return plugins;
            }
        }

        private IDBLoggingPlugin Plugin(string logName)
        {
            // Plugins without a log are skipped, names are compared ignoring case, and the first
            // match wins. Example: a request for "audit" matches a plugin whose log is named
            // "Audit".
            return Plugins.FirstOrDefault(p => p.OeLog != null && string.Compare(p.OeLog.Name, logName, true) == 0);
        }

        private IDBLoggingPlugin ReadablePlugin(string logName, IUserInfo userInfo)
        {
            IDBLoggingPlugin plugin = Plugin(logName);
            // Returns null, meaning access is refused, when the log is unknown, the user is null,
            // the plugin lists no roles, or the user holds none of them; one shared role is
            // enough.
            return plugin != null && userInfo != null && plugin.SupportedRoles != null && plugin.SupportedRoles.Any(userInfo.HasRole) ? plugin : null;
        }

        public ReadOnlyCollection<IOELog> GetLogs()
        {
            // Only plugins that have a log contribute, and the result is a new list behind a
            // read-only wrapper, so callers cannot change the cached plugin list through it.
            return Plugins.Where(p => p.OeLog != null).Select(p => p.OeLog).ToList().AsReadOnly();
        }

        public IOELogMessage Create(IOELogMessage message, string logName)
        {
            IDBLoggingPlugin plugin = Plugin(logName);
            if (plugin != null)
            {
                return plugin.Create(message);
            }
            // The fallback writes the message to the server log with its date in the universal
            // sortable format and returns the message as it came in.
            CMSLogger.Logger.InfoFormat("[{0}] {1:u} {2} {3}", logName, message.Date, message.Tag, message.Message);
            return message;
        }

        public IOELogMessage Update(IOELogMessage message, string logName)
        {
            IDBLoggingPlugin plugin = Plugin(logName);
            if (plugin != null)
            {
                return plugin.Update(message);
            }
            // Same fallback as in Create, marked as an update.
            CMSLogger.Logger.InfoFormat("[{0}] {1:u} {2} {3} (updated)", logName, message.Date, message.Tag, message.Message);
            return message;
        }

        public List<IOELogMessage> GetLogsEntries(string logName, IUserInfo userInfo)
        {
            IDBLoggingPlugin plugin = ReadablePlugin(logName, userInfo);
            return plugin != null ? plugin.GetLogsEntries() : new List<IOELogMessage>();
        }

        public IPagedCollection<IOELogMessage> GetLogsEntries(string logName, int from, int to, IUserInfo userInfo)
        {
            IDBLoggingPlugin plugin = ReadablePlugin(logName, userInfo);
            // An empty page reports a total of 0, so callers get the same shape as for a readable
            // log that has no entries.
            return plugin != null ? plugin.GetLogsEntries(from, to) : new PagedCollection<IOELogMessage>(0, new List<IOELogMessage>());
        }

        public IPagedCollection<IOELogMessage> SearchLogMessages(string logName, int from, int to, string searchText, IUserInfo userInfo)
        {
            IDBLoggingPlugin plugin = ReadablePlugin(logName, userInfo);
            return plugin != null ? plugin.SearchLogMessages(from, to, searchText) : new PagedCollection<IOELogMessage>(0, new List<IOELogMessage>());
        }
    }
}
