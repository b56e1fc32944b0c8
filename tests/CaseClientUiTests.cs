/*
 * Tests the desktop's lists of recently opened matters and of the user's own projects. No server
 * runs here, so EventSinkResponse.Respond sends the client's own events into the UI singletons.
 * The last-accessed manager reports its changes to listeners registered on the notification
 * session. The projects cache is checked by polling, because it handles its events off the test
 * thread. Both singletons keep what earlier tests put in them, so every test works with fresh
 * random case ids.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Relations;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui;
using CMS.Ui.Case;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using Xunit;

namespace Program.Tests
{
    // 093's case and client views: the matters a user opens and the user's projects, kept from the
    // client's notifications as the desktop raises and the server fires them. No server runs here,
    // so the lists start from what they hold and follow the events.
    [Collection("CMS settings")]
    public class CaseClientUiTests
    {
        static CaseClientUiTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(CaseClientUiTests)));
            // Starts from an empty session table, as the business tests do.
            SessionTable.Instance.Table = new System.Collections.Generic.Dictionary<string, string>();
        }

        /// <summary>
        /// Collects the events the notification session forwards, so the test can wait for them in
        /// order.
        /// </summary>
        class Listener : INotificationSink
        {
            public readonly BlockingCollection<ObjectEventArgs> Events = new BlockingCollection<ObjectEventArgs>();

            public void OnEvent(ObjectEventArgs e)
            {
                Events.Add(e);
            }

            public ObjectEventArgs Next()
            {
                ObjectEventArgs e;
                // Waits up to five seconds and returns null if no event came. The assert on it
                // then fails instead of hanging.
                return Events.TryTake(out e, 5000) ? e : null;
            }
        }

        static ICaseInfoDescriptor Case(int id)
        {
            // Only the id changes between cases; the type, the other number and the flag stay
            // fixed.
            return new CaseInfoDescriptor("case", id, 1, "Matter " + id, "M" + id, false);
        }

        static bool Within(Func<bool> condition)
        {
            // Polls up to 100 times at 50 ms, about five seconds, and then checks once more for
            // the result.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        [Fact]
        public void AnOpenedCaseLeadsTheLastAccessedMattersAndMovesUpWhenOpenedAgain()
        {
            Authentication.Instance.LoggedOnUser = new UserInfo(3, "user3", "", "Ann Byrne", "", "", TimeZoneInfo.Utc, "U", true);
            LastAccessedMattersManager manager = LastAccessedMattersManager.Instance;
            var viewers = new Listener();
            // The cookie is kept so the listener is unregistered in the finally block and does not
            // outlive the test.
            int cookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(viewers, NotificationClass.CASE_LAST_ACCESSED.ToString(), NotificationType.ALL);
            try
            {
                // Ids from a range no fixed data uses keep this run's matters apart from ones the
                // singleton held before.
                int first = new Random().Next(1000000, 2000000), second = first + 1;
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, Case(first)));
                Assert.Equal(NotificationType.CREATE, viewers.Next().EventType);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, Case(second)));
                Assert.Equal(NotificationType.CREATE, viewers.Next().EventType);
                // The newest matter leads, so the second one opened is first.
                Assert.Equal(new[] { second, first }, manager.LastAccessed.GetRange(0, 2));

                // Opened again, it moves to the top once, and the viewers move its node.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, Case(first)));
                // Reopening raises an update for the same case, not a second create.
                ObjectEventArgs moved = viewers.Next();
                Assert.Equal(NotificationType.UPDATE, moved.EventType);
                Assert.Equal(first, ((ICaseInfoDescriptor)moved.EventObject).ID);
                Assert.Equal(new[] { first, second }, manager.LastAccessed.GetRange(0, 2));
                // The matter moves to the top instead of being added again.
                Assert.Equal(1, manager.LastAccessed.FindAll(id => id == first).Count);
            }
            finally
            {
                CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Unregister(cookie);
            }
        }

        [Fact]
        public void MyProjectsFollowTheUsersCaseRelationsAndDropADeletedCase()
        {
            // User 4 is logged on, so only relations with user id 4 belong in the cache.
            Authentication.Instance.LoggedOnUser = new UserInfo(4, "user4", "", "Bob Kerr", "", "", TimeZoneInfo.Utc, "U", true);
            // The desktop makes the cache on its UI thread, which then takes its events one at a time.
            SynchronizationContext previous = SynchronizationContext.Current;
            // Only the cache's creation sees the desktop's context; the test's own context is put
            // back right after.
            SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            MyProjectsCache cache = MyProjectsCache.Instance;
            SynchronizationContext.SetSynchronizationContext(previous);
            int mine = new Random().Next(2000000, 3000000), theirs = mine + 1, deleted = mine + 2;

            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCASE, NotificationType.CREATE, new UserCaseRelationInfo(4, Case(mine))));
            // This relation is for user 9, not the logged-on user, so the cache must ignore it.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCASE, NotificationType.CREATE, new UserCaseRelationInfo(9, Case(theirs))));
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCASE, NotificationType.CREATE, new UserCaseRelationInfo(4, Case(deleted))));
            // The cache handles events in its own time, so the test polls instead of checking at
            // once.
            Assert.True(Within(() => cache.Contains(mine) && cache.Contains(deleted)));
            Assert.False(cache.Contains(theirs));

            // Deleting the case itself drops it from the projects, even though its relation is
            // never deleted.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, Case(deleted)));
            // Deleting the user's relation drops that case.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCASE, NotificationType.DELETE, new UserCaseRelationInfo(4, Case(mine))));
            Assert.True(Within(() => !cache.Contains(mine) && !cache.Contains(deleted)));
        }
    }
}
