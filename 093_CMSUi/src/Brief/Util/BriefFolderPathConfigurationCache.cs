/*
 * Reads the brief folder path from remote configuration once, on the first access to Instance, and
 * keeps it for the rest of the process. The value is an empty string when the setting is absent.
 */
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Ui.Brief.Util
{
    class BriefFolderPathConfigurationCache
    {
        public string BriefFolderPath
        {
            get;
            private set;
        }

        private static BriefFolderPathConfigurationCache _instance;
        public static BriefFolderPathConfigurationCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BriefFolderPathConfigurationCache();
                }
                return _instance;
            }
        }

        private BriefFolderPathConfigurationCache()
        {
            IRemoteConfiguration remoteConfiguration = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            // GetBriefFolder treats an empty value here as "Bundles".
            BriefFolderPath = remoteConfiguration.GetConfigString("cms.brief.folder.path", string.Empty);
        }

    }
}
