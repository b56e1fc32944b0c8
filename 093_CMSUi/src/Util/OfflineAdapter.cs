using System;
using CMS.Business.Offline;
using CMS.Business.Util;

namespace CMS.Ui.Util
{
    /// <summary>
    /// The client side of the offline service (097, which publishes 084's sessions on this
    /// machine's cms.offlineport): the offline copy's refresh session, the scheduled refresh, and
    /// whether the service answers.
    /// </summary>
    public class OfflineAdapter
    {
        private static readonly OfflineAdapter instance = new OfflineAdapter();

        private OfflineMgmtSession offlineMgmtSession;
        private ScheduledOfflineMgmtSession scheduledOffline;

        public static OfflineAdapter Instance
        {
            get { return instance; }
        }

        private OfflineAdapter()
        {
        }

        public OfflineMgmtSession OfflineMgmtSession
        {
            get
            {
                if (offlineMgmtSession == null)
                {
                    offlineMgmtSession = (OfflineMgmtSession)SessionResolver.ResolveLocal(typeof(OfflineMgmtSession), "OfflineMgmtSession");
                }
                return offlineMgmtSession;
            }
        }

        public ScheduledOfflineMgmtSession ScheduledOffline
        {
            get
            {
                if (scheduledOffline == null)
                {
                    scheduledOffline = (ScheduledOfflineMgmtSession)SessionResolver.ResolveLocal(typeof(ScheduledOfflineMgmtSession), "ScheduledOfflineMgmtSession");
                }
                return scheduledOffline;
            }
        }

        /// <summary>
        /// Whether the offline service answers a call (asked each time it is read).
        /// </summary>
        public bool Ping
        {
            get
            {
                try
                {
                    return ScheduledOffline.ToString() != null;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Debug("The offline service does not answer: " + ex.Message);
                    return false;
                }
            }
        }
    }
}
