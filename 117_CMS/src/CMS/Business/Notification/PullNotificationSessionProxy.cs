/*
 * Collects local notification sinks keyed by event class and type, and gives each registration a
 * local cookie. The first registration starts one background loop. At each interval the loop pulls
 * events for the registered classes, from the remote pull session on the client side or from
 * PullEventManager on the server side. OnEvent then hands each event to the handler stored under
 * its EventKey. A registration for ALL is stored under CREATE, DELETE and UPDATE, and its cookie
 * is remembered so that Unregister removes all three.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CMS.Business.Util;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Business.Notification {
    public class PullNotificationSessionProxy : INotificationSource {
        /// <summary>
        /// Built at type initialisation, so the constructor's session lookup runs on first use of
        /// the class.
        /// </summary>
        private static INotificationSource _instance = new PullNotificationSessionProxy();
        public static INotificationSource Instance { get => _instance; }

        /// <summary>
        /// Add the registration in individual event type registration.
        /// For "ALL" - 3 Types -create, delete, update are registered
        /// </summary>
        private ConcurrentDictionary<string, EventCallbackHandler> registeredListeners
            = new ConcurrentDictionary<string, EventCallbackHandler>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Maps each local cookie to the data it was registered with. Unregister uses this to find
        /// what to remove.
        /// </summary>
        private ConcurrentDictionary<int, EventCacheData> cookieRegistration
            = new ConcurrentDictionary<int, EventCacheData>();

        private List<int> allCookieRegistration = new List<int>();

        /// <summary>
        /// Maps a listener key to the cookie held by the pull source. It is released once the last
        /// callback for that key is gone.
        /// </summary>
        private ConcurrentDictionary<string, int> sourceCookies
            = new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Source of local cookies, taken with post-increment, so the first registration gets 0.
        /// </summary>
        private int cookieFactory = 0;
        private INotificationPullSource source = null;
        private IEventManager eventManager = null;
        /// <summary>
        /// Milliseconds slept between pulls. The constructor replaces this with the interval
        /// reported by the source or event manager.
        /// </summary>
        private long pullPurgeInterval = 6000;
        private bool running = false;
        /// <summary>
        /// Cleared by Shutdown. The pull loop sees it only after its current sleep ends.
        /// </summary>
        private bool keepAlive = true;

        /// <summary>
        /// Client processes pull through the remote "NotificationMgmtSession". Server processes use
        /// the local PullEventManager directly.
        /// </summary>
        private PullNotificationSessionProxy() {
            if (!ExecutionSpace.ServerSide) {
                source = (INotificationPullSource)SessionResolver.Resolve(typeof(INotificationPullSource),
                    "NotificationMgmtSession");
                pullPurgeInterval = source.PullPurgeInterval;
            } else {
                eventManager = PullEventManager.Instance;
                pullPurgeInterval = eventManager.PullPurgeInterval;
            }
        }

        public bool Ping() {
            return true;
        }

        public int Register(INotificationSink sink, string eventClass, NotificationType eventType) {
            return Register(sink, eventClass, eventType, Priority.Normal);
        }

        /// <summary>
        /// The cookie is stored only after the handlers are added, and it is returned to the caller
        /// for Unregister.
        /// </summary>
        public int Register(INotificationSink sink, string eventClass, NotificationType eventType, Priority priority) {
            EventCacheData data = new EventCacheData(eventClass, eventType, sink, cookieFactory++, priority);

            if (eventType == NotificationType.ALL) {
                RegisterForAll(data);
                allCookieRegistration.Add(data.cookie);
            } else {
                RegisterForIndividual(data);
            }

            cookieRegistration[data.cookie] = data;

            return data.cookie;
        }

        /// <summary>
        /// Reuses one data object, setting its eventType for each of the three types in turn. After
        /// the loop it is left holding UPDATE.
        /// </summary>
        protected void RegisterForAll(EventCacheData data) {
            List<NotificationType> types = new List<NotificationType>();
            types.Add(NotificationType.CREATE);
            types.Add(NotificationType.DELETE);
            types.Add(NotificationType.UPDATE);
            foreach (NotificationType type in types) {
                data.eventType = type;
                RegisterForIndividual(data);
            }
        }

        /// <summary>
        /// The running flag makes only the first registration queue the pull loop. GetOrAdd gives
        /// each key its own handler, which collects callbacks.
        /// </summary>
        protected void RegisterForIndividual(EventCacheData data) {
            if (!running) {
                running = true;
                ThreadPool.QueueUserWorkItem(new WaitCallback(OnPullEvents));
            }

            registeredListeners.GetOrAdd(data.Key, new EventCallbackHandler()).AddCallBack(data);
        }

        /// <summary>
        /// Unknown or already removed cookies are ignored.
        /// </summary>
        public void Unregister(int cookie) {
            if (!cookieRegistration.ContainsKey(cookie)) {
                return;
            }

            EventCacheData data = cookieRegistration[cookie];

            if (allCookieRegistration.Contains(cookie)) {
                UnregisterFromAll(ref data);
                allCookieRegistration.Remove(cookie);
            } else {
                UnregisterFromIndividual(ref data);
            }

            cookieRegistration.TryRemove(cookie, out data);
        }

        protected void UnregisterFromAll(ref EventCacheData data) {
            List<NotificationType> types = new List<NotificationType>();
            types.Add(NotificationType.CREATE);
            types.Add(NotificationType.DELETE);
            types.Add(NotificationType.UPDATE);
            foreach (NotificationType type in types) {
                data.eventType = type;
                UnregisterFromIndividual(ref data);
            }
        }

        /// <summary>
        /// When a key's handler has no callbacks left, its source cookie is released and the key is
        /// dropped. The pull loop then stops asking for its class, unless another key still names
        /// it.
        /// </summary>
        protected void UnregisterFromIndividual(ref EventCacheData data) {
            if (!registeredListeners.ContainsKey(data.Key)) {
                return;
            }

            EventCallbackHandler handler = registeredListeners[data.Key];
            handler.RemoveCallBack(data);

            if (handler.Empty()) {
                if (sourceCookies.ContainsKey(data.Key)) {
                    int serverCookie = sourceCookies[data.Key];
                    if (source != null) {
                        source.Unregister(serverCookie);
                    } else if (eventManager != null) {
                        eventManager.Remove(ref serverCookie);
                    }

                    sourceCookies.TryRemove(data.Key, out serverCookie);

                    if (registeredListeners.ContainsKey(data.Key)) {
                        registeredListeners.TryRemove(data.Key, out handler);
                    }
                }
            }
        }

        public void Fire(ObjectEventArgs newEvent) {
        }

        /// <summary>
        /// Exceptions are swallowed, and they are logged only when debug logging is on.
        /// </summary>
        public void OnEvent(ObjectEventArgs newEvent) {
            try {
                if (!registeredListeners.ContainsKey(newEvent.EventKey)) {
                    return;
                }

                EventCallbackHandler handler = registeredListeners[newEvent.EventKey];
                if (handler != null) {
                    handler.Fire(newEvent);
                }
            } catch (Exception e) {
                if (CMSLogger.Logger.IsDebugEnabled) {
                    CMSLogger.Logger.ErrorFormat("While Processing [{0}]:{1}", newEvent.EventID, e.Message);
                }
            }
        }

        /// <summary>
        /// Releases every source cookie still held, then shuts down the event manager on the server
        /// side. Any error is logged and not rethrown.
        /// </summary>
        public void Shutdown() {
            try {
                keepAlive = false;
                foreach (int id in sourceCookies.Values) {
                    int serverCookie = id;
                    if (source != null) {
                        source.Unregister(serverCookie);
                    } else if (eventManager != null) {
                        int cookie = id;
                        eventManager.Remove(ref cookie);
                    }
                }

                if (eventManager != null) {
                    eventManager.Shutdown();
                }
            } catch (Exception e) {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Sleeps first, then builds a list of distinct event classes from keys of the form
        /// "class:type". For example, "doc:CREATE", "doc:UPDATE" and "user:DELETE" give
        /// ["doc","user"]. Keys without exactly one colon are skipped.
        /// </summary>
        private void OnPullEvents(Object threadData) {
            running = true;

            long sleepTime = pullPurgeInterval;

            while (keepAlive) {
                Thread.Sleep(Convert.ToInt32(sleepTime));

                try {
                    ArrayList types = new ArrayList();
                    foreach (string sinkKey in registeredListeners.Keys) {
                        string[] bits = sinkKey.Split(':');
                        if (bits.Length != 2) {
                            continue;
                        }

                        if (types.Contains(bits[0])) {
                            continue;
                        }

                        types.Add(bits[0]);
                    }

                    ArrayList events = null;
                    if (source != null) {
                        // The client path reads the whole returned iterator into a list through
                        // GetAllAndRelease.
                        events = IteratorUtil.GetAllAndRelease(source.Pull((string[])types.ToArray(typeof(string))));
                    } else if (eventManager != null) {
                        events = eventManager.Pull((string[])types.ToArray(typeof(string)));
                    }

                    // No events means going straight to the next sleep.
                    if (events == null || events.Count == 0) {
                        continue;
                    }

                    // Events are dispatched in parallel, so their delivery order is not kept. An
                    // exception from one event does not stop the others.
                    Parallel.ForEach(new ConcurrentBag<ObjectEventArgs>((ObjectEventArgs[])events.ToArray(typeof(ObjectEventArgs))),
                        eventObj => { try { OnEvent(eventObj); } catch (Exception) { } });
                } catch (Exception e) {
                    CMSLogger.Logger.Error(e);
                }
            }
        }

        public void StartThread() {
        }
    }
}
