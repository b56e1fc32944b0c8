/*
 * Singleton that decides whether an incoming event should be handled. It remembers seen events in
 * a memory cache for four minutes after their last access.
 */
using System;
using CMS.Config;
using CMS.Business.Notification;
using System.Runtime.Caching;
using CMS.Business.Util;

namespace CMS.Ui.Notification
{
    public class UIEventManager
    {
        public static UIEventManager Instance
        {
            get
            {
                return instance;
            }
        }

        MemoryCache activeEvents = new MemoryCache("activeEvents"); 
        CacheItemPolicy policy = new CacheItemPolicy() { SlidingExpiration = new TimeSpan(0, 4, 0) };

        private UIEventManager()
        {
        }

        public bool IsNewEvent(ObjectEventArgs e)
        {
            if (e is LocalObjectEventArgs)
            {
                // Locally raised events skip the checks and are always handled.
                return true;
            }

            /* Policy to not deal with our own events, let someone else deal with it */
            if (e.UserID == Ui.Util.Authentication.Instance.LoggedOnUser.ID && !e.UserPropagate)
            {
                return false;
            }

            // Events are identified by their timestamp string. AddOrGetExisting returns null only
            // when this timestamp was not yet cached, so a second event with the same timestamp
            // counts as a duplicate.
            object existing = activeEvents.AddOrGetExisting(e.Timestamp.ToString(), e, policy);
            return existing == null;
        }

        public void Purge()
        {
            if (activeEvents.GetCount() == 0)
            {
                return;
            }
            CMSLogger.Logger.Debug("Purging the Active Event Cache of " + activeEvents.GetCount().ToString() + " events");
            // Trim(100) asks the cache to remove all of its entries.
            activeEvents.Trim(100);
        }

        /// <summary>Singleton instance.</summary>
        private static UIEventManager instance = new UIEventManager();
    }
}
