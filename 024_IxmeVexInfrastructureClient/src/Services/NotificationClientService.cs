/*
 * Turns notification data from a remote notification service into UINotification objects for the
 * desktop UI. Each notification's glyphs, dismiss and open flags and action menu come from a
 * controller factory registered for its type, or from a standard factory when the type is unknown.
 * GetUINotifications does this work on the work item's SynchronizationContext when one is
 * registered. Incoming notification events start a background lookup, then a UI-thread
 * continuation raises an alert with a popup menu and a UI notification event.
 * StartAsSchedulerSystem also starts a loop that runs the open actions of non-interactive
 * notifications about once a minute, and publishes a document-generator endpoint on loopback.
 */
namespace IxmeVex.Infrastructure.Client.Services
{
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Threading;
    using LANBEREX.Infrastructure.Domain.Exceptions;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.EventArgs;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Library;
    using DevExpress.XtraBars;
    using LANBEREX.Infrastructure.Library;
    using System.Linq;
    using Common.Logging;
    using IxmeVex.Infrastructure.Interface;
    using IxmeVex.Infrastructure.Client.Interface;
    using IxmeVex.Infrastructure.Interface.Services;
    using System.ServiceModel.Channels;
    using System.Net.Sockets;
    using System.Net;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;
    using LANBEREX.Infrastructure.Library.Unity;
    using LANBEREX.SmartClient.Infrastructure.Library.Utils;
    using LANBEREX.SmartClient.Infrastructure.Interface;

    public class NotificationClientService : INotificationClientService
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Keyed by type name with the default case-sensitive comparer; RegisterType overwrites, so
        /// a later registration for the same name replaces the earlier one.
        /// </summary>
        private IDictionary<string, NotificationType> typeRegistry = new Dictionary<String, NotificationType>();
        private StandardNotificationUIControllerFactory stdControllerFactory = new StandardNotificationUIControllerFactory();
        /// <summary>
        /// Resolved again on every access, so a context added to the services later is still found;
        /// when it is null, GetUINotifications runs its work on the calling thread.
        /// </summary>
        private SynchronizationContext SyncContext => WorkItem.Services.Get<SynchronizationContext>();
        /// <summary>
        /// Owns every popup menu and button built in OnNotificationReceived.
        /// </summary>
        private BarManager barManager = new BarManager();
        private ManagedContainer container;

        public NotificationClientService([ServiceDependency] WorkItem parentWorkItem)
        {
            // A child work item of the injected parent; it is used for BuildUp of factories and
            // for firing event topics.
            this.WorkItem = parentWorkItem.WorkItems.AddNew<WorkItem>();
        }

        public void RegisterType(NotificationType info)
        {
            this.typeRegistry[info.TypeName] = info;
        }

        /// <summary>
        /// For a registered type the factory comes from its NotificationType and is built up by the
        /// work item on every call; unknown types get the one standard factory instance, which is
        /// not built up.
        /// </summary>
        private INotificationUIControllerFactory GetControllerFactory(string notificationType)
        {
            if (this.typeRegistry.ContainsKey(notificationType))
            {
                var notificationFactory = this.typeRegistry[notificationType].GetControllerFactory();
                this.WorkItem.BuildUp(notificationFactory);
                return notificationFactory;
            }

            return this.stdControllerFactory;
        }

        public Guid Notify(NotificationData data)
        {
            return this.NotificationService.Notify(data);
        }

        /// <summary>
        /// Returns null when the service returns null, when it raises a MissingDataFault, or when
        /// the type's factory filters the item out; other exceptions propagate.
        /// </summary>
        public UINotification Get(Guid notificationId)
        {
            try
            {
                NotificationData data = NotificationService.Get(notificationId);
                if (data == null)
                {
                    return null;
                }
                // A one-item list yields no item if it was filtered and one otherwise, so
                // SingleOrDefault never sees two.
                return (from n in GetUINotifications(new List<NotificationData> { data }) select n).SingleOrDefault();
            }
            catch (FaultException<MissingDataFault>)
            {
                return null;
            }
        }

        public void Dismiss(UINotification notification)
        {
            // A controller is obtained from the notification's type factory just to give it a
            // chance to veto.
            NotificationUIController ctrl = this.GetControllerFactory(notification.NotificationType).GetInstance(notification);

            CancelEventArgs ce;
            ctrl.OnDismiss(ce = new CancelEventArgs());

            // The controller cancels by setting Cancel in OnDismiss; only an uncancelled dismissal
            // reaches the service.
            if (ce.Cancel)
            {
                return;
            }

            this.NotificationService.Dismiss(notification.NotificationID);
        }

        public void DismissAll(List<UINotification> notifications)
        {
            this.NotificationService.DismissAll(null);
        }

        public IPagedList<UINotification> Find(NotificationCriteria criteria, PageInfo page)
        {
            IPagedList<NotificationData> pagedData = this.NotificationService.Find(criteria, page);
            IList<UINotification> notifications = this.GetUINotifications(pagedData);
            // The page index and size are passed back unchanged from the request.
            return new PagedList<UINotification>(notifications, notifications.Count, page.PageIndex, page.PageSize);
        }

        /// <summary>
        /// Builds one UINotification per distinct NotificationID and removes items the factories
        /// filter out. For example, given A and B of one type where Filter returns [B], only A is
        /// configured by a controller and the result is [A].
        /// </summary>
        private IList<UINotification> GetUINotifications(IList<NotificationData> notifications)
        {
            IDictionary<Guid, UINotification> allNotifications = new Dictionary<Guid, UINotification>();
            // The lambda reassigns the captured notifications parameter, so the final Select sees
            // the pruned list; this needs the lambda to have finished first, which Send and the
            // direct call both ensure.
            SendOrPostCallback work =
                    // this is put on the UI thread
                    state =>
                    {
                        IDictionary<Guid, UINotification> filteredNotifications = null;
                        // Grouping by type lets each factory be initialised and filtered once with
                        // all of its items.
                        foreach (IGrouping<string, NotificationData> grp in notifications.GroupBy(nd => nd.NotificationType))
                        {
                            INotificationUIControllerFactory ctrlFactory = this.GetControllerFactory(grp.Key);
                            IList<UINotification> notificationsForFactory = new List<UINotification>();
                            foreach (NotificationData nd in grp)
                            {
                                UINotification uinfy;
                                // A repeated NotificationID in the input is decorated onto the
                                // existing object, so both entries end up as the same
                                // UINotification.
                                if (allNotifications.ContainsKey(nd.NotificationID))
                                {
                                    uinfy = allNotifications[nd.NotificationID];
                                    uinfy.Decorate(nd);
                                }
                                else
                                {
                                    allNotifications[nd.NotificationID] = uinfy = new UINotification(nd);
                                }

                                notificationsForFactory.Add(uinfy);
                            }

                            // Initialise runs before Filter and before any GetInstance call for
                            // the group.
                            ctrlFactory.Initialise(notificationsForFactory);
                            var filtered = ctrlFactory.Filter(notificationsForFactory);
                            if (filtered != null)
                            {
                                // Each group's filter result is added to the same dictionary, so
                                // the pruning step below sees the filtered items of every group.
                                if (filteredNotifications == null)
                                {
                                    filteredNotifications = new Dictionary<Guid, UINotification>();
                                }

                                foreach (UINotification f in filtered)
                                {
                                    filteredNotifications[f.NotificationID] = f;
                                }
                            }

                            // Second pass: every item of the group that was not filtered is
                            // configured by its own controller.
                            foreach (NotificationData nd in grp)
                            {
                                UINotification uinfy = allNotifications[nd.NotificationID];
                                if (filteredNotifications == null || !filteredNotifications.ContainsKey(nd.NotificationID))
                                {
                                    NotificationUIController ctrl = ctrlFactory.GetInstance(uinfy);
                                    if (ctrl == null)
                                    {
                                        // A null controller skips only this item; it stays
                                        // undecorated while later items and groups are processed.
                                        continue;
                                    }

                                    // Glyphs are set only for registered types; items handled by
                                    // the standard factory keep the glyphs they already had.
                                    if (this.typeRegistry.ContainsKey(uinfy.NotificationType))
                                    {
                                        uinfy.Glyph = Properties.Resources.Clipboard_16;
                                        uinfy.LargeGlyph = this.typeRegistry[uinfy.NotificationType].Icon;
                                    }

                                    // Dismiss builds another controller, which may cancel; either
                                    // way the item is still configured below and stays in the
                                    // result.
                                    if (ctrl.ShouldDismiss)
                                    {
                                        this.Dismiss(uinfy);
                                    }

                                    uinfy.CanDismiss = ctrl.CanDismiss;
                                    uinfy.CanOpen = ctrl.CanOpen;
                                    uinfy.OpenAction = ctrl.GetOpenAction(uinfy);
                                    IList<ActionMenuItem> actions = ctrl.GetActions(uinfy);
                                    uinfy.Actions = actions;
                                }
                            }
                        }

                        if (filteredNotifications != null)
                        {
                            notifications = notifications.Where(n => !filteredNotifications.ContainsKey(n.NotificationID)).ToList();
                        }
                    };

            if (SyncContext != null)
            {
                // Send blocks until the UI thread has run the work, so allNotifications and
                // notifications are complete when the method returns.
                SyncContext.Send(work, null);
            }
            else
            {
                work(null);
            }

            // Input entries sharing an ID map to the same object, so it can appear more than once
            // in the result.
            return notifications.Select(nd => allNotifications[nd.NotificationID]).ToList();
        }

        [EventSubscription("obnemex://NotificationReceived", ThreadOption.UserInterface)]
        public void OnNotificationReceived(object sender, EventArgs<NotificationData> e)
        {
            // Written by the background task and read only by the continuation, which ContinueWith
            // runs after the task ends.
            UINotification notification = null;

            // The lookup runs on a pool thread so that Get can marshal its UI work to SyncContext
            // without blocking on itself. The continuation is scheduled on the current
            // synchronization context, so it runs on the UI thread.
            Task.Factory.StartNew(
                () =>
                {
                    //web service has to be done in the thread without access to SynchronizationContext
                    notification = this.Get(e.Data.NotificationID);
                }).ContinueWith(
                        tsk =>
                        {
                            // The continuation runs whatever the task's outcome; if Get threw,
                            // notification stays null and nothing is raised.
                            if (notification == null)
                            {
                                return;
                            }

                            AlertIssuedEventArgs eventArgs = new AlertIssuedEventArgs();
                            eventArgs.Caption = notification.Title;
                            eventArgs.Text = notification.Message;
                            // The type's large icon is preferred; the small glyph is the fallback.
                            eventArgs.Image = notification.LargeGlyph ?? notification.Glyph;
                            if (notification.CanOpen)
                            {
                                eventArgs.AllowHotTrack = true;
                                // Only openable notifications get hot tracking and an Open
                                // delegate, which runs the open action on the same notification.
                                eventArgs.Open = () => notification.OpenAction.Action(notification);
                            }

                            PopupMenu menu = new PopupMenu(this.barManager);
                            foreach (ActionMenuItem action in notification.Actions)
                            {
                                // Each button's handler captures its own action, so clicking runs
                                // that item's action with this notification.
                                ActionMenuItem buttonAction = action;
                                BarButtonItem button = new BarButtonItem(this.barManager, action.ActionName);
                                button.Glyph = action.Glyph;
                                button.ItemClick += (s1, e1) => buttonAction.Action(notification);
                                menu.AddItem(button);
                            }

                            eventArgs.PopupMenu = menu;

                            // raise via the shared infrastructure
                            WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/AlertIssued"].Fire(this, eventArgs, null, PublicationScope.Global);

                            // raising ui every time until new criteria based on updated read status are ready.
                            WorkItem.EventTopics["obnemex://UINotificationReceived"].Fire(this, new EventArgs<UINotification>(notification), null, PublicationScope.Global);
                        }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTxService { get; set; }

        [ServiceDependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>
        /// Both calls return at once, since their work runs on background tasks.
        /// </summary>
        public void StartAsSchedulerSystem()
        {
            this.RunReportScheduler();
            this.RunDocumentGenerator();
        }

        private void RunDocumentGenerator()
        {
            // Created and added to the root work item's services on the calling thread, under the
            // IUIDocumentGeneratorService interface, before the background task starts.
            DocumentGeneratorUIService docGenSvc = WorkItem.RootWorkItem.Services.AddNew<DocumentGeneratorUIService, IUIDocumentGeneratorService>();

            // Kept in a field; each call replaces the previous container.
            container = new ManagedContainer();
            Task.Run(
                () =>
                {
                    try
                    {
                        // Port 0 asks the OS for a free loopback port. The listener is closed
                        // again, so another process could take that port before the endpoint binds
                        // it.
                        // The endpoint is addressed by the loopback IP with an exact host match, so
                        // it listens on that address alone and not on every interface.
                        int port = GetFreeTcpPort();
                        Uri uri = new Uri(new Uri("net.tcp://" + IPAddress.Loopback + ":" + port), "3.2/ui-service");
                        Log.Info(m => m("Attempting to register document generator service at {0}", uri));
                        // The binding has no security and a maximum received message size of
                        // int.MaxValue; no extra endpoint behaviours are added.
                        container.Services.Publish<IUIDocumentGeneratorService>(
                                           docGenSvc,
                                           uri,
                                           new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 2147483647, HostNameComparisonMode = HostNameComparisonMode.Exact },
                                           new IEndpointBehavior[0]);

                        // The server is told the worker's address only after publishing succeeds;
                        // a failure in either step is logged and the task ends with no retry.
                        SpringServiceUtils.CreateService<IDocumentGeneratorService>(new Uri("3.2/ui-service", UriKind.Relative), this.WorkItem).RegisterWorker(uri);
                        Log.InfoFormat("Successfully advertised UI AppDomain to server at: {0}", uri);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Could not register document generator", ex);
                    }
                });
        }

        /// <summary>
        /// Port 0 makes the OS pick a free port; the real number can be read from LocalEndpoint
        /// only after Start.
        /// </summary>
        private static int GetFreeTcpPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// LongRunning gives this endless loop its own thread, so it does not hold a thread-pool
        /// worker.
        /// </summary>
        private void RunReportScheduler()
        {
            Task.Factory.StartNew(
                () =>
                {
                    // Starting from now delays the first scan by about 60 seconds.
                    DateTime lastCheck = DateTime.Now;
                    while (true)
                    {
                        try
                        {
                            // Polls once a second until 60 seconds have passed since lastCheck;
                            // since lastCheck is reset after each scan, the interval runs from the
                            // end of one scan to the start of the next.
                            while (lastCheck.AddSeconds(60.0) > DateTime.Now)
                            {
                                Thread.Sleep(1000);
                            }

                            Log.Info("Looking for non-interactive actionable notifications...");
                            // PagedEnumerable fetches pages through Find as enumeration goes on,
                            // so each page passes through GetUINotifications and its filtering and
                            // controllers.
                            foreach (UINotification n in new PagedEnumerable<UINotification>((page) => this.Find(new NotificationCriteria { NonInteractive = true, ForAllUsers = true }, page)))
                            {
                                // A failing job is logged by name and the remaining notifications
                                // still run.
                                try
                                {
                                    n.OpenAction.Action(n);
                                }
                                catch (Exception ex)
                                {
                                    Log.ErrorFormat("Cannot execute non-interactive scheduled job: {0}", ex, n.NotificationName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error while fetching pages ends the current scan; the finally
                            // block resets lastCheck, so the next attempt waits a further 60
                            // seconds.
                            Log.Error("Failed to check for non-interactive scheduled jobs", ex);
                        }
                        finally
                        {
                            lastCheck = DateTime.Now;
                        }
                    }
                    // ReSharper disable once FunctionNeverReturns
                }, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }
}
