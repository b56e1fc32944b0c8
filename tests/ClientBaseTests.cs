/*
 * Drives the client notification hub, the logged-on user state, the options-tab comparer and the
 * checkout download through their static singletons, with no server behind them. Listeners are
 * registered on the hub's singleton session and fed through EventSinkResponse.Respond. They are
 * then read back from a blocking queue with a timeout, so a missing delivery shows up as a null
 * instead of a hang. Authentication.Instance holds one logged-on user for the whole process, so
 * each test sets it first, and the user test restores it before its last assertion. The static
 * constructor runs before any test and creates the logger and an empty session table.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Ui.Options;
using CMS.Ui.Util;
using CMS.Util;
using Xunit;

namespace Program.Tests
{
    // 110's client base and 038's document controller: the client's notification hub hands
    // locally raised events to the listeners registered for their class and type, the logged-on
    // user follows its own USER updates, a checkout download reuses the cached versioned copy.
    // Authentication is process-wide, so these share the settings collection.
    [Collection("CMS settings")]
    public class ClientBaseTests
    {
        static ClientBaseTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(ClientBaseTests)));
            // No master process here: sessions resolve from the settings, and the hub's pull
            // source is only reached by its polling thread, which nothing starts here.
            SessionTable.Instance.Table = new System.Collections.Generic.Dictionary<string, string>();
        }

        /// <summary>
        /// A sink that queues each delivered event in arrival order. The BlockingCollection lets
        /// the test thread wait for events added by whichever thread calls OnEvent.
        /// </summary>
        class Listener : INotificationSink
        {
            public readonly BlockingCollection<ObjectEventArgs> Events = new BlockingCollection<ObjectEventArgs>();

            public void OnEvent(ObjectEventArgs e)
            {
                Events.Add(e);
            }

            /// <summary>
            /// Waits up to 5000 ms for the next event and returns null on timeout, so an event that
            /// never arrives fails the next assertion instead of blocking the test.
            /// </summary>
            public ObjectEventArgs Next()
            {
                ObjectEventArgs e;
                return Events.TryTake(out e, 5000) ? e : null;
            }
        }

        class Tab : IOptionsTab
        {
            readonly string name;
            readonly OptionsTabType type;

            public Tab(string name, OptionsTabType type)
            {
                this.name = name;
                this.type = type;
            }

            public event DirtyEventHandler DirtyEventHandler { add { } remove { } }
            public bool Initialise() { return true; }
            public string GetTabName() { return name; }
            public string GetTabTooltip() { return name; }
            public string GetTabDescription() { return name; }
            public bool SaveOptions() { return true; }
            public OptionsTabType GetOptionsTabType() { return type; }
            public System.Windows.Forms.TabPage GetTabPage() { return null; }
        }

        /// <summary>
        /// The login name is "user" plus the id (id 5 gives "user5") and the time zone is UTC; the
        /// remaining fields are fixed.
        /// </summary>
        static UserInfo User(int id, string friendlyName)
        {
            return new UserInfo(id, "user" + id, "", friendlyName, "", "", TimeZoneInfo.Utc, "U", true);
        }

        [Fact]
        public void ALocalResponseReachesTheListenersOfItsClassAndTypeOnly()
        {
            // The UserID assertion below expects the delivered event to carry this user's id, 5,
            // so the user must be set before anything is responded.
            Authentication.Instance.LoggedOnUser = User(5, "Ann Byrne");
            INotificationSource hub = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session;
            var documents = new Listener();
            var users = new Listener();
            // The two registrations name their class in different ways, one by ToString and one by
            // EnumUtil description, and both are expected to receive events.
            int documentCookie = hub.Register(documents, NotificationClass.DOCUMENT.ToString(), NotificationType.UPDATE);
            int userCookie = hub.Register(users, EnumUtil.GetDescription(NotificationClass.USER), NotificationType.SENT_TO_UI);
            try
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, "doc 12"));
                ObjectEventArgs received = documents.Next();
                Assert.Equal("doc 12", received.EventObject);
                Assert.Equal(5, received.UserID);

                // SENT_TO_UI listeners (the user cache) get every type of their class.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.USER, NotificationType.DELETE, "user 9"));
                Assert.Equal("user 9", users.Next().EventObject);
                // Checked without waiting, since only the absence of an event is asserted.
                Assert.Equal(0, documents.Events.Count);

                // After unregistering, "doc 13" must not arrive; the USER event is sent after it
                // and awaited before the count is checked again.
                hub.Unregister(documentCookie);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, "doc 13"));
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.USER, NotificationType.CREATE, "user 10"));
                Assert.Equal("user 10", users.Next().EventObject);
                Assert.Equal(0, documents.Events.Count);
            }
            finally
            {
                // Runs even when an assertion fails, so the singleton hub keeps no listener for
                // later tests; this repeats an unregister the try block may already have done.
                hub.Unregister(documentCookie);
                hub.Unregister(userCookie);
            }
        }

        [Fact]
        public void TheLoggedOnUserFollowsItsOwnUpdatesAndIgnoresOthers()
        {
            UserInfo ann = User(7, "Ann Byrne");
            Authentication.Instance.LoggedOnUser = ann;
            // Setting LoggedOnUser is expected to drive both AuthenticatedUserId and
            // LoggedOnUserName.
            Assert.Equal(7, AuthenticatedUserId.LoggedOnUserId);
            Assert.Equal("Ann Byrne", Authentication.Instance.LoggedOnUserName);

            // Another user's update leaves the logged-on user as it is.
            Authentication.Instance.OnEvent(new ObjectEventArgs(NotificationClass.USER, NotificationType.UPDATE, User(8, "Bob Kerr"), 8));
            // Assert.Same compares references, so even an equal copy of the user would fail here.
            Assert.Same(ann, Authentication.Instance.LoggedOnUser);

            // Registered through the client's hub, the user's own update replaces it.
            Authentication.Instance.Initialise();
            UserInfo renamed = User(7, "Ann Byrne-Kerr");
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.USER, NotificationType.UPDATE, renamed));
            // Allows for delivery on another thread: polls every 50 ms for up to 100 rounds, about
            // five seconds, comparing by reference until the new object has replaced the old one.
            for (int i = 0; i < 100 && Authentication.Instance.LoggedOnUser != renamed; i++)
            {
                Thread.Sleep(50);
            }
            Assert.Equal("Ann Byrne-Kerr", Authentication.Instance.LoggedOnUserName);

            // A DELETE for user 7, the logged-on id, is expected to set Invalid.
            Authentication.Instance.OnEvent(new ObjectEventArgs(NotificationClass.USER, NotificationType.DELETE, User(7, ""), 1));
            // Read into a local before the user is reset, so the assertion sees the state the
            // delete left even though the next line assigns a new user.
            bool invalid = Authentication.Instance.Invalid;
            // The run's signed-on user stays signed on for the tests after this one.
            Authentication.Instance.LoggedOnUser = renamed;
            Assert.True(invalid);
        }

        [Fact]
        public void TheOptionsTabsSortByKindThenByNameWithAnythingElseFirst()
        {
            // The plain string checks where the comparer places an object that is not an
            // IOptionsTab.
            var tabs = new System.Collections.ArrayList
            {
                new Tab("Security", OptionsTabType.Admin), new Tab("Scanning", OptionsTabType.Admin),
                new Tab("General", OptionsTabType.General), "not a tab",
            };
            tabs.Sort(new OptionTabComparer());
            // Expected order is the string first, then the General tab, then the two Admin tabs by
            // name, Scanning before Security.
            Assert.Equal("not a tab", tabs[0]);
            Assert.Equal(new[] { "General", "Scanning", "Security" },
                tabs.GetRange(1, 3).Cast<IOptionsTab>().Select(t => t.GetTabName()).ToArray());
        }

        [Fact]
        public void ACheckoutDownloadCopiesTheCachedVersionOverAnyOldWorkingCopy()
        {
            // Only the constructor of DocumentFilesTests is wanted here; the instance is
            // discarded.
            new DocumentFilesTests();
            var model = new DataDrivenModel("oe.document");
            IDocumentInfo doc = new DocumentInfo(model, 31, 0, 0, "Lease.docx", 4, 9, 0, DateTime.UtcNow, DateTime.UtcNow,
                -1, -1, -1, "", 0, "", 3, 10, null, false);
            string versioned = DocPathFormatter.MakeWorkareaLocation(doc);
            string working = DocPathFormatter.MakeNonVersionedWorkareaLocation(doc);
            // Both folders and both files are created first, so the download finds a cached
            // version and an outdated working copy.
            Directory.CreateDirectory(Path.GetDirectoryName(versioned));
            Directory.CreateDirectory(Path.GetDirectoryName(working));
            File.WriteAllText(versioned, "version 3");
            File.WriteAllText(working, "old edits");

            string path = DocumentController.DownloadDocumentForCheckout(doc, null);

            // The returned path is the non-versioned working location, and the versioned file
            // keeps its content, so the download copied the cached version instead of moving it.
            Assert.Equal(working, path);
            Assert.Equal("version 3", File.ReadAllText(path));
            Assert.Equal("version 3", File.ReadAllText(versioned));
        }
    }
}
