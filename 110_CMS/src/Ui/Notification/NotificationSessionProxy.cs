/*
 * Client-side notification session: it keeps local subscriptions and feeds them events pulled from
 * a remote pull source. Register files each subscription under a cookie and adds it to an
 * EventCallbackHandler keyed by its Key, registering separately under CREATE, UPDATE and DELETE
 * for ALL; Unregister reverses this. After StartThread, a background thread calls Refresh every
 * half purge interval. Refresh pings the user session, pulls events for every subscribed class and
 * passes each to OnEvent. OnEvent drops events that UIEventManager has already seen and fires the
 * rest through the matching handler.
 */
using System;
using System.Threading;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using CMS.Business.Notification;
using CMS.Business.Util;
using System.Runtime.Remoting.Lifetime;
using System.Collections.Generic;
using CMS.Config;
using CMS.Ui.User;
using CMS.Business.Domain;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.DataDriven;

namespace CMS.Ui.Notification
{
    public class NotificationSessionProxy : MarshalByRefObject, INotificationSource, INotificationSink
    {
        /// <summary>Indicator to bind callback to when an event has been triggered.</summary>
        private INotificationSink proxySink = null;
        /// <summary>Internal mapping of subscriptions to preprocessor registrations.</summary>
        private Hashtable registeredListeners = null;
        /// <summary>Internal mapping of subscriptions to common registrations.</summary>
        /// <remarks>Contains a set of <see cref="int"/> cookies subscribed for all events.</remarks>
        private Hashtable cookieRegistration = null;
        /// <summary>Internal mapping of subscriptions to common registrations, non event cached.</summary>
        private ArrayList allCookieRegistration = null;
        /// <summary>Internal mapping of subscriptions to source cookie for unregistration purposes.</summary>
        private Hashtable sourceCookies = null;
        /// <summary>Creates a unique cookie for identification of a subscription.</summary>
        private int cookieFactory = 0;
        /// <summary>
        /// The remote source that events are pulled from, resolved once in the constructor.
        /// </summary>
        private INotificationPullSource source = null;
        /// <summary>
        /// In milliseconds; replaced from the source in StartThread and halved by the pull loop.
        /// </summary>
        private long pullPurgeInterval = 6000;
        /// <summary>
        /// Counts failed pings in a row; any successful ping resets it.
        /// </summary>
        private int consecutivePingFails = 0;

        /// <summary>Default public constructor.</summary>
        public NotificationSessionProxy()
        {
            // The proxy is its own callback sink.
            proxySink = this;
            // Handler keys compare ignoring case, so keys that differ only in letter case share
            // one handler.
            registeredListeners = new Hashtable(StringComparer.OrdinalIgnoreCase);
            cookieRegistration = new Hashtable();
            allCookieRegistration = new ArrayList();
            sourceCookies = new Hashtable();
            source = SessionResolver.Resolve(typeof(INotificationPullSource), "NotificationMgmtSession") as INotificationPullSource;
        }

        public void StartThread()
        {
            // Call after construction; the thread is a background thread, so it does not keep the
            // process alive at exit.
            pullPurgeInterval = source.PullPurgeInterval;
            keepRunning = true;
            pullThread = new Thread(OnPullEvents);
            pullThread.IsBackground = true;
            pullThread.Start();
        }

        public override ObjRef CreateObjRef(Type requestedType)
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.remoting.customobjref", true))
            {
                // A configuration switch, on by default, picks the custom ObjRef over the standard
                // remoting one.
                return new CustomRemotingObjRef(this, requestedType);
            }
            else
            {
                return base.CreateObjRef(requestedType);
            }
        }


        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                // A zero initial lease time gives the remoted proxy an unlimited lifetime, so
                // remoting does not disconnect it for lack of renewal.
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        /// <summary>Client Interaction for sanity checks - no ops for the moment.</summary>
        public bool Ping()
        {
            return true;
        }

        /// <summary>Register an interested <paramref name="sink"/> of particular class and type of event.</summary>
        /// <param name="sink">The event sink.</param>
        /// <param name="eventClass">The notification class.</param>
        /// <param name="eventType">The notification type.</param>
        /// <returns>The unique subscription cookie.</returns>
        public int Register(INotificationSink sink, string eventClass, NotificationType eventType)
        {
            return Register(sink, eventClass, eventType, Priority.Normal);
        }

        public int Register(INotificationSink sink, string eventClass, NotificationType eventType, Priority priority)
        {
            EventCacheData data = new EventCacheData();
            data.eventClass = eventClass;
            data.eventType = eventType;
            data.sink = sink;
            // Cookies count up from 0 for each proxy instance.
            data.cookie = cookieFactory++;
            data.priority = priority;

            // An ALL subscription is filed under each of the three concrete types, and its cookie
            // is remembered so Unregister knows to remove all three.
            if (eventType == NotificationType.ALL)
            {
                RegisterForAll(data);
                allCookieRegistration.Add(data.cookie);
            }
            else
            {
                RegisterForIndividual(data);
            }

            cookieRegistration.Add(data.cookie, data);

            return data.cookie;
        }

        protected void RegisterForAll(EventCacheData data)
        {
            // Reuses one data object, changing eventType before each call, so each call looks up
            // its handler through data.Key with a different type.
            data.eventType = NotificationType.CREATE;
            RegisterForIndividual(data);
            data.eventType = NotificationType.UPDATE;
            RegisterForIndividual(data);
            data.eventType = NotificationType.DELETE;
            RegisterForIndividual(data);
        }

        protected void RegisterForIndividual(EventCacheData data)
        {
            EventCallbackHandler handler;
            // The lock makes look-up-or-create atomic, so two registrations for the same key end
            // up on one handler.
            lock (registeredListeners)
            {
                handler = (EventCallbackHandler)registeredListeners[data.Key];
                if (handler == null)
                {
                    handler = new EventCallbackHandler();
                    registeredListeners.Add(data.Key, handler);
                }
            }
            handler.AddCallBack(data);
        }

        /// <summary>Unregister subscription to notifications.</summary>
        /// <param name="cookie">Subscription cookie.</param>
        public void Unregister(int cookie)
        {
            EventCacheData data = (EventCacheData)cookieRegistration[cookie];
            if (data == null)
            {
                return;
            }
            if (allCookieRegistration.Contains(cookie))
            {
                UnregisterFromAll(ref data);
                allCookieRegistration.Remove(cookie);
            }
            else
            {
                UnregisterFromIndividual(ref data);
            }

            cookieRegistration.Remove(cookie);
        }

        protected void UnregisterFromAll(ref EventCacheData data)
        {
            data.eventType = NotificationType.CREATE;
            UnregisterFromIndividual(ref data);
            data.eventType = NotificationType.UPDATE;
            UnregisterFromIndividual(ref data);
            data.eventType = NotificationType.DELETE;
            UnregisterFromIndividual(ref data);
        }

        protected void UnregisterFromIndividual(ref EventCacheData data)
        {
            EventCallbackHandler handler = (EventCallbackHandler)registeredListeners[data.Key];
            // No handler for the key means nothing was registered under it, so the method returns
            // quietly.
            if (handler == null)
            {
                return;
            }
            handler.RemoveCallBack(data);
        }

        /// <summary>Fire local notification event - no remote support.</summary>
        /// <param name="newEvent">The <see cref="ObjectEventArgs"/> signifying the event to propogate.</param>
        public void Fire(ObjectEventArgs newEvent)
        {
            // no remote support
        }

        /// <summary>Respond in the event an object the client is interested in has been modified.</summary>
        /// <param name="newEvent">The <see cref="ObjectEventArgs"/> signifying the event that occurred.</param>
        public void OnEvent(ObjectEventArgs newEvent)
        {
            try
            {
                // UIEventManager filters out duplicates and the user's own non-propagated events
                // before any handler sees them.
                if (UIEventManager.Instance.IsNewEvent(newEvent))
                {
                    // Handlers are found by the event's EventKey; an event with no handler is
                    // logged and dropped.
                    EventCallbackHandler handler = registeredListeners[newEvent.EventKey] as EventCallbackHandler;
                    if (handler == null)
                    {
                        CMSLogger.Logger.Warn("EventCallbackHandler for event " + newEvent.EventID + " has not been registered - cannnot fire event.");
                        return;
                    }

                    handler.Fire(newEvent);
                }
                else
                {
                    CMSLogger.Logger.Debug("Ignoring Event " + newEvent.EventID);
                }
            }
            catch (Exception e)
            {
                // Errors while firing are logged, not rethrown, so the pull loop keeps running.
                CMSLogger.Logger.Error("While Processing [" + newEvent.EventID + "]", e);
            }
        }

        /// <summary>Halt operations and wind-down system.</summary>
        public void Shutdown()
        {
            try
            {
                keepRunning = false;
                if (pullThread != null)
                {
                    // Interrupt wakes the pull thread from Thread.Sleep; the loop catches the
                    // ThreadInterruptedException, then sees keepRunning is false and ends.
                    pullThread.Interrupt();
                }

                // unregister only.
                foreach (int sourceCookie in sourceCookies.Values)
                {
                    // Each subscription cookie held on the remote source is released there.
                    int cookie = sourceCookie;
                    source.Unregister(cookie); // don't care about the cookie as we won't have been interested in anything the source is bound to.
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        public void Refresh()
        {
            try
            {
                try
                {
                    // The ping checks that the user session is still valid: an invalid session
                    // exits the application, and any other failure is logged and counted.
                    UserMgmtSessionSingleton.Session.Ping();
                    consecutivePingFails = 0;
                }
                catch (InvalidSessionException invalid)
                {
                    CMSLogger.Logger.Warn(invalid);
                    Application.Exit();
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to ping server", ex);
                    consecutivePingFails++;
                }

                // Collects each distinct event class from the handler keys, taken as the part
                // before ':'; keys that do not split into exactly two parts are skipped. Two keys
                // with the same part before ':' send that class only once.
                ArrayList eventClasses = new ArrayList();
                lock (registeredListeners)
                foreach (string key in registeredListeners.Keys)
                {
                    string[] keySplit = key.Split(':');
                    if (keySplit.Length != 2)
                    {
                        continue;
                    }

                    if (eventClasses.Contains(keySplit[0]))
                    {
                        continue;
                    }

                    eventClasses.Add(keySplit[0]);
                }

                // Pulls pending events for those classes as an ArrayList. An empty pull is taken
                // as a quiet moment, and the duplicate cache is cleared.
                ArrayList events = IteratorUtil.GetAllAndRelease(source.Pull(eventClasses.ToArray(typeof(String)) as String[]));
                if (events.Count  == 0)
                {
                    UIEventManager.Instance.Purge();
                }

                foreach (ObjectEventArgs evt in events)
                {
                    try
                    {
                        // When the document-events setting is off (it defaults to on), DOCUMENT
                        // and BLOG_EVENT events are skipped.
                        if (!CMSConfigurationSettings.GetConfigBoolean("cms.documents.events.enabled", true))
                        {
                            if (evt.EventClass == NotificationClass.DOCUMENT.ToString() || evt.EventClass == NotificationClass.BLOG_EVENT.ToString())
                            {
                                CMSLogger.Logger.Info("Skipping document event");
                                continue;
                            }
                        }

                        // A failure on one event is swallowed, so the rest of the batch is still
                        // delivered.
                        OnEvent(evt);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>Threaded loop for pull events in asynchronous state.</summary>
        /// <param name="threadData">Thread data not used.</param>
        private void OnPullEvents(Object threadData)
        {
            // Halves the interval and stores it back in the field; with a source interval of 6000,
            // the loop sleeps 3000 ms between refreshes.
            int sleepMillis = Convert.ToInt32(pullPurgeInterval /= 2);

            // Refresh runs before the first sleep, so events are pulled as soon as the thread
            // starts.
            while (keepRunning)
            {
                Refresh();

                try
                {
                    Thread.Sleep(sleepMillis);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Indicator to stop the ThreadPool thread.</summary>
        private bool keepRunning = false;
        /// <summary>Thread handling polled events.</summary>
        private Thread pullThread = null;
    }
}
