using System;
using System.Collections.Concurrent;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Tools;
using CMS.Ui.Util;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The CMS server as the desktop reaches it in the test run: a session that a test serves by name answers the
    /// calls of the proxies that SessionResolver makes for that name, at whatever address it resolves it, through
    /// a remoting channel of this process (no port, no other process). A name that is served by nothing is left to
    /// the other channels.
    /// </summary>
    public class StandInServer : IChannelSender
    {
        static readonly ConcurrentDictionary<string, Func<string, object[], object>> sessions = new ConcurrentDictionary<string, Func<string, object[], object>>();
        static readonly ConcurrentDictionary<int, int> unreadMail = new ConcurrentDictionary<int, int>();
        static int started;

        /// <summary>
        /// What the desktop has once it runs, given before any test (the run's framework calls it): a user signed
        /// on, and the server's internal e-mail session, which the Internal Mail button that the snap-in loader
        /// makes asks for the user's unread count (none unless a test gives some).
        /// </summary>
        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 1)
                return;
            Authentication.Instance.LoggedOnUser = new UserInfo(1, "user1", "", "Test Run", "", "", TimeZoneInfo.Utc, "U", true);
            ChannelServices.RegisterChannel(new StandInServer(), false);
            Serve("InternalEmailMgmtSession", (method, args) =>
            {
                int count;
                return unreadMail.TryGetValue((int)args[0], out count) ? count : 0;
            });
        }

        public static void Serve(string sessionName, Func<string, object[], object> answer)
        {
            sessions[sessionName] = answer;
        }

        /// <summary>The unread internal e-mails that the internal e-mail session gives for a user.</summary>
        public static ConcurrentDictionary<int, int> UnreadMail
        {
            get { return unreadMail; }
        }

        // A session's address ends in its name, after the domain or the publisher's prefix.
        static string Served(string url)
        {
            if (url == null)
                return null;
            string name = url.Substring(url.LastIndexOf('/') + 1);
            name = name.Substring(name.LastIndexOf('.') + 1);
            return sessions.ContainsKey(name) ? name : null;
        }

        public string ChannelName
        {
            get { return "stand-in server"; }
        }

        public int ChannelPriority
        {
            get { return 100; }
        }

        public string Parse(string url, out string objectURI)
        {
            objectURI = null;
            if (Served(url) == null)
                return null;
            objectURI = url.Substring(url.LastIndexOf('/') + 1);
            return url.Substring(0, url.LastIndexOf('/'));
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            string name = Served(url);
            objectURI = name;
            return name == null ? null : new Session(name);
        }

        class Session : IMessageSink
        {
            readonly string name;

            public Session(string name)
            {
                this.name = name;
            }

            public IMessageSink NextSink
            {
                get { return null; }
            }

            public IMessage SyncProcessMessage(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    return new ReturnMessage(sessions[name](call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
            {
                replySink.SyncProcessMessage(SyncProcessMessage(msg));
                return null;
            }
        }
    }

    // 093's Internal Mail button (its title the signed-on user's unread count, kept from the
    // notifications), with the server's session standing in as the desktop reaches it.
    [Collection("CMS settings")]
    public class InternalEmailAndNavigatorTests
    {
        static InternalEmailAndNavigatorTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(InternalEmailAndNavigatorTests)));
        }

        static bool Within(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        [Fact]
        public void TheInternalMailButtonShowsTheSignedOnUsersUnreadCount()
        {
            StandInServer.UnreadMail[26001] = 3;
            Authentication.Instance.LoggedOnUser = new UserInfo(26001, "user26001", "", "Dana Hill", "", "", TimeZoneInfo.Utc, "U", true);
            var button = new InternalEmailButton();
            Assert.True(Within(() => button.Title == "Internal Mail (3)"), button.Title);

            // A mail of the user's deleted elsewhere takes one off.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.DELETE, "mail"));
            Assert.True(Within(() => button.Title == "Internal Mail (2)"), button.Title);
        }
    }
}
