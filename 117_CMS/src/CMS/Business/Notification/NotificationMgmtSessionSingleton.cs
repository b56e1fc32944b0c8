/*
 * Lazily resolves the notification management session through SessionResolver, pings it and caches
 * it for later reads. Any failure is logged and rethrown as a CMSException.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.Notification
{
    /// <summary>
    /// Singleton tracker of the notification management session.
    /// </summary>
    public class NotificationMgmtSessionSingleton
    {
        /// <summary>
        /// Stays null until a resolve and ping both succeed, and a failed attempt resets it so the
        /// next read tries again.
        /// </summary>
        private static INotificationSource _instance;

        public static INotificationSource Session
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        _instance = SessionResolver.Resolve(typeof(INotificationSource), "NotificationMgmtSession") as INotificationSource;
                        // If Resolve returns something that is not an INotificationSource, the
                        // as-cast yields null and this call throws into the catch block.
                        _instance.Ping();
                    }
                    catch ( Exception ex )
                    {
                        _instance = null;
                        string errMsg = "Failed to resolve Notification Mgmt Session";

                        CMSLogger.Logger.Error( errMsg, ex );

                        throw new Exceptions.CMSException(errMsg, ex);
                    }
                }
                return _instance;
            }
        }
    }
}
