using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms.Navigator;
using CMS.Ui.Navigator.Client;
using CMS.Ui.Notification;
using CMS.Ui.Tools;
using CMS.Ui.Util;
using DevExpress.XtraBars.Docking;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The CMS server as the desktop reaches it in the test run: a session that a test serves by name answers the
    /// calls of the proxies that SessionResolver makes for that name, at whatever address it resolves it, through
    /// a remoting channel of this process (no port, no other process). A name that is served by nothing is left to
    /// the other channels; a proxy made for it before still reaches them.
    /// </summary>
    public class StandInServer : IChannelSender
    {
        static readonly ConcurrentDictionary<string, Func<IMethodCallMessage, object>> sessions = new ConcurrentDictionary<string, Func<IMethodCallMessage, object>>();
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
            sessions["InternalEmailMgmtSession"] = call =>
            {
                int count;
                return unreadMail.TryGetValue((int)call.Args[0], out count) ? count : 0;
            };
        }

        /// <summary>
        /// Serves the session of that name, each call answered by the function, until disposed; meanwhile the
        /// session table sends the desktop for it to an address of its own, which no proxy made before reaches.
        /// </summary>
        public static IDisposable Serve(string sessionName, Func<IMethodCallMessage, object> answer)
        {
            sessions[sessionName] = answer;
            FieldInfo field = typeof(SessionTable).GetField("_sessionTable", BindingFlags.Instance | BindingFlags.NonPublic);
            var table = (Dictionary<string, string>)field.GetValue(SessionTable.Instance) ?? new Dictionary<string, string>();
            string before;
            table.TryGetValue(sessionName, out before);
            table[sessionName] = "standin://" + Guid.NewGuid().ToString("N") + "/" + sessionName;
            SessionTable.Instance.Table = table;
            return new Withdraw(sessionName, before);
        }

        class Withdraw : IDisposable
        {
            readonly string name, address;

            public Withdraw(string name, string address)
            {
                this.name = name;
                this.address = address;
            }

            public void Dispose()
            {
                Func<IMethodCallMessage, object> answer;
                sessions.TryRemove(name, out answer);
                var table = (Dictionary<string, string>)typeof(SessionTable).GetField("_sessionTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SessionTable.Instance);
                if (table != null && address != null)
                    table[name] = address;
                else if (table != null)
                    table.Remove(name);
            }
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
                    Func<IMethodCallMessage, object> answer;
                    if (!sessions.TryGetValue(name, out answer))
                        throw new RemotingException(name + " is not served");
                    return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e is TargetInvocationException ? e.InnerException : e, call);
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
    // notifications) and the navigator that the online desktop docks, with the server's sessions
    // standing in as the desktop reaches them.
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

        static List<T> All<T>(Control parent) where T : Control
        {
            var found = new List<T>();
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    found.Add((T)child);
                found.AddRange(All<T>(child));
            }
            return found;
        }

        // A session that answers each of the named calls with its value.
        static Func<IMethodCallMessage, object> Answers(params object[] callValues)
        {
            return call =>
            {
                int i = Array.IndexOf(callValues, call.MethodName);
                if (i < 0 || i % 2 == 1)
                    throw new NotSupportedException(call.MethodName);
                return callValues[i + 1];
            };
        }

        [Fact]
        public void TheNavigatorTheDesktopDocksOpensOnTheUsersClientsAsTheirSessionGivesThem()
        {
            Authentication.Instance.LoggedOnUser = new UserInfo(29001, "user29001", "", "Eve Lyons", "", "", TimeZoneInfo.Utc, "U", true);
            var mine = new List<IClientInfoDescriptor>
            {
                new ClientInfoDescriptor("oe.client", 29101, "Smith Holdings", -1, "SMI01", false),
                new ClientInfoDescriptor("oe.client", 29102, "Jones Family Trust", -1, "JON01", false),
            };
            // The client sessions that the desktop keeps once resolved are resolved anew here and after.
            FieldInfo clients = typeof(ClientMgmtSessionSingleton).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo userClients = typeof(BusinessAdapter).GetField("userClientMgmtSession", BindingFlags.Instance | BindingFlags.NonPublic);
            clients.SetValue(null, null);
            userClients.SetValue(BusinessAdapter.Instance, null);
            try
            {
                using (StandInServer.Serve("ConfigurationMgmtSession", call => call.MethodBase.Invoke(new ConfigurationRemoteMgmtSession(), call.Args)))
                using (StandInServer.Serve("UserClientMgmtSession", call => (int)call.Args[0] == 29001 ? mine : null))
                using (StandInServer.Serve("DataDrivenClientMgmtSession", Answers("get_ActiveClientCount", 2, "get_InactiveClientCount", 0)))
                using (var form = new Form())
                {
                    // Docked as the online desktop docks it.
                    DockPanel panel = new DockManager(form).AddPanel(DockingStyle.Left);
                    panel.Controls.Add(NavigatorControl.Instance);
                    try
                    {
                        form.Show();
                        // It opens on the clients page, whose first tree is the user's own clients.
                        Assert.IsType<ClientNavigatorPage>(NavigatorControl.Instance.SelectedTabPage);
                        TreeNode myClients = All<TreeView>(NavigatorControl.Instance.SelectedTabPage).First().Nodes[0];
                        Assert.StartsWith("Eve Lyons'", myClients.Text);
                        myClients.TreeView.BeginUpdate();
                        myClients.Expand();
                        myClients.TreeView.EndUpdate();
                        Assert.Equal(new[] { "Jones Family Trust", "Smith Holdings" }, myClients.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    }
                    finally
                    {
                        panel.Controls.Remove(NavigatorControl.Instance);
                    }
                }
            }
            finally
            {
                clients.SetValue(null, null);
                userClients.SetValue(BusinessAdapter.Instance, null);
            }
        }
    }
}
