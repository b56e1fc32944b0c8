/*
 * Lazily resolves the master process management session at the host and port read from
 * configuration and caches it in a static field for the whole process. Any failure, a null result
 * included, is logged and surfaces as a CMSException. Nothing is cached on failure, so a later
 * read of Instance tries the resolution again. The public constructor holds no state; callers use
 * only the static Instance.
 */
using CMS.Business.Exceptions;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.ProcessMgr
{
    public class MasterProcessManager
    {
        private static IProcessMgmtSession _instance = null;
        public MasterProcessManager()
        {
        }

        public static IProcessMgmtSession Instance
        {
            get
            {
                if (_instance == null)
                {
                    try {
                        System.Type managementType = typeof(IProcessMgmtSession);
                        if (managementType == null) {
                            string message = "Failed to resolve Process Mgmt Session";
                            CMSLogger.Logger.Error(message);
                            throw new CMSException(message);
                        }
                        // Both keys default to an empty string when missing, and the values are
                        // passed to SessionResolver as strings with no check here.
                        string hostname = CMSConfigurationSettings.GetConfigString("cms.hostname", string.Empty);
                        string port = CMSConfigurationSettings.GetConfigString("cms.port", string.Empty);
                        _instance = (IProcessMgmtSession)SessionResolver.Resolve(managementType, hostname, port, ProcessConstants.MASTER_PROCESS_MGT_SESSION);
                        if (_instance == null) {
                            string message = "Failed to resolve Process Mgmt Session";
                            CMSLogger.Logger.Error(message);
                            throw new CMSException(message);
                        }
                    }
                    catch (System.Exception e) {
                        string message = "Failed to resolve Process Mgmt Session";
                        CMSLogger.Logger.Error(message, e);
                        // A null result thrown above also lands here, so it is logged twice and
                        // arrives wrapped in a second CMSException.
                        throw new CMSException(message, e);
                    }
                }
                return _instance;
            }
        }
    }
}
