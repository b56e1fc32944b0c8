using CMS.Business.Notification;
using CMS.Business.Util;
using System;
using System.Threading;

namespace CMS.Ui.Notification
{
    /// <summary>
    /// Manages the subscribirtion of INotificationSinks. When it stars it will return the registration object.
    /// </summary>
    public class NotificationRegistration
    {
        /// <summary>
        /// The object that listen for events. The registration actiall is the middle man between the NotificationMgmt and the INotifyObjectSink.
        /// </summary>
        private INotificationSink sink = null;
        /// <summary>
        /// The interval for purging messages.
        /// </summary>
        private long pullPurgeInterval = 6000;

        /// <summary>
        /// The full name of the class or if approperate the table name of the object.
        /// </summary>
        private string notifyClass = "";

        /// <summary>
        /// The type of notification.
        /// </summary>
        private NotificationType notifyType = NotificationType.ALL;

        /// <summary>
        /// The source of the notifications.
        /// </summary>
        private INotificationPullSource source = null;

        /// <summary>
        /// Indicates that this register shold keep pulling events from source. Only limited to memory management. Sometimes need to be turned of.
        /// </summary>
        private bool keepRunning = false;

        /// <summary>
        /// Instanciates a new NotificationRegistration.
        /// </summary>
        /// <param name="notificationClass">NotificationRegistration.ANY indicates all classes or the classname to limited to.</param>
        /// <param name="notificationType">The type of notification.</param>
        /// <param name="sink">The INotificationSink object that will be notified of any notification generated on the INotificationPullSource.</param>
        public NotificationRegistration(string notificationClass, NotificationType notificationType, INotificationSink sink)
        {
            notifyClass = notificationClass;
            notifyType = notificationType;
            this.sink = sink;

            // Throws NullReferenceException on the next line if the session is not an
            // INotificationPullSource, so construction fails before any polling begins.
            source = NotificationMgmtSessionSingleton.Session as INotificationPullSource;
            pullPurgeInterval = source.PullPurgeInterval;

            // Must be set before the work item is queued, or the polling loop could see false and
            // exit at once.
            keepRunning = true;

            // Polling runs on a thread-pool thread that sleeps between pulls, holding that pool
            // thread until Stop is called.
            ThreadPool.QueueUserWorkItem(new WaitCallback(OnPullEvents));
        }

        /// <summary>
        /// Completly stops the registration object.
        /// </summary>
        public void Stop()
        {
            // Polling does not stop at once; the loop ends only after its current sleep and pull
            // finish.
            keepRunning = false;
        }

        /// <summary>
        /// The thread that is running with some interval polling for new messages to the sink. The thread continues while keepRunning is true.
        /// </summary>
        private void OnPullEvents(Object threadData)
        {
            // Halves the field itself as well as the local value, so the stored interval becomes
            // half the source's value; 6000 becomes 3000 ms.
            long interval = pullPurgeInterval /= 2;

            while (keepRunning)
            {
                // Convert.ToInt32 throws OverflowException if the interval exceeds int range; this
                // sits outside the try, so the thread would end.
                Thread.Sleep(Convert.ToInt32(interval));

                try
                {
                    // Pulls only events for the class given at construction; the event type is
                    // filtered afterwards, per event.
                    IIterator rtn = source.Pull(new string[] { this.notifyClass });
                    System.Collections.ArrayList notifyEvents = IteratorUtil.GetAllAndRelease(rtn);

                    // Every item is cast to ObjectEventArgs; one of any other type throws and ends
                    // this batch at the outer catch.
                    foreach (ObjectEventArgs oea in notifyEvents)
                    {
                        // A failing sink call is swallowed so that one bad event does not stop
                        // delivery of the rest of the batch.
                        try
                        {
                            // Do we want to notify of the event.
                            switch (this.notifyType)
                            {
                                case NotificationType.CREATE:
                                    if (oea.EventType == NotificationType.CREATE)
                                    {
                                        sink.OnEvent(oea);
                                    }
                                    break;
                                case NotificationType.UPDATE:
                                    if (oea.EventType == NotificationType.UPDATE)
                                    {
                                        sink.OnEvent(oea);
                                    }
                                    break;
                                case NotificationType.DELETE:
                                    if (oea.EventType == NotificationType.DELETE)
                                    {
                                        sink.OnEvent(oea);
                                    }
                                    break;
                                case NotificationType.ALL:
                                // ALL, and any value not listed, passes every pulled event on to
                                // the sink.
                                default:
                                    sink.OnEvent(oea);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed pull is logged and polling carries on at the next interval.
                    CMSLogger.Logger.Error(e);
                }
            }
        }
    }
}
