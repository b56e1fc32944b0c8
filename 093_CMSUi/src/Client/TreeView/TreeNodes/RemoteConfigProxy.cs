/*
 * Reads whether case creation is allowed from the remote configuration session on first access and
 * keeps the answer in static fields, defaulting to true when the setting is absent.
 */
using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    /// <summary>
    /// Caches remote configuration values.
    /// </summary>
    public static class RemoteConfigProxy
    {
        static bool _allowCaseCreateLoaded;
        static bool _allowCaseCreate;
        /// <summary>
        /// Whether case creation is allowed by the remote configuration.
        /// </summary>
        public static bool AllowCaseCreate 
        {
            get
            {
                // The lookup is gated by the loaded flag rather than the value, so a cached false
                // is not read again.
                if (!_allowCaseCreateLoaded)
                {
                    IRemoteConfiguration remoteConfig = SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME) as IRemoteConfiguration;
                    _allowCaseCreate = remoteConfig.GetConfigBoolean("cms.allow.case.create", true);
                    _allowCaseCreateLoaded = true;
                }
                return _allowCaseCreate;
            }
        }
    }
}
