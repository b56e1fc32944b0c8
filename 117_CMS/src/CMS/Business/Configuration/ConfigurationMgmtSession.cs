/*
 * Resolves the remote configuration session once, by the name held in
 * ConfigurationMgmtSessionName, and caches it in a static field for every later read of Session.
 */
using CMS.Business.Util;

namespace CMS.Business.Configuration {
    public class ConfigurationMgmtSessionName {
        public static string NAME = "ConfigurationMgmtSession";
    }

    public class ConfigurationMgmtSessionSingleton {
        private static IRemoteConfiguration _instance = null;

        private ConfigurationMgmtSessionSingleton() {
        }

        public static IRemoteConfiguration Session {
            get {
                // A null cache means a new resolve, so a failed resolve is tried again on the next
                // read.
                if (_instance == null) {
                    _instance =
                        (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME);
                }

                return _instance;
            }
        }
    }
}
