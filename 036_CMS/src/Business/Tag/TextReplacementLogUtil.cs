/*
 * Writes text-replacement debug lines prefixed with "TR:" and the logged-on user ID. It writes
 * only when debug logging is on and the cms.debug.textreplacement setting, read once at type
 * initialization, is true. An error raised while logging is itself logged, not thrown.
 */
using CMS.Business.Security.Shared;
using System;

namespace CMS.Business.Tag
{
    public class TextReplacementLogUtil
    {
        public static void Debug(string value)
        {
            try
            {
                if (CMS.Business.Util.CMSLogger.Logger.IsDebugEnabled && Enabled)
                {
                    CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("TR:{0}: {1}", UserLogonContextHelper.LoggedOnUserId, value));
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        private static bool Enabled = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.debug.textreplacement", false);
    }
}
