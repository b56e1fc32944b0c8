/*
 * Lazily creates the single notification session proxy on first access. If construction fails, the
 * error is logged and rethrown as a CMSException, and the field stays null, so the next access
 * tries again.
 */
using System;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Util;

namespace CMS.Ui.Notification
{
	public class NotificationMgmtSessionSingleton
    {
        private static INotificationSource _instance;
        public static INotificationSource Session
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
						_instance = new NotificationSessionProxy();
                    }
                    catch (Exception ex)
                    {
						String message = "Failed to resolve Notification Mgmt Session";
						CMSLogger.Logger.Error(message, ex);
						throw new CMSException(message, ex);
                    }
                }
                return _instance;
            }
        }
    }
}
