using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CMS.EvlaLin.UI;
using CMS.Ui.Desktop;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Xunit;

namespace Program.Tests
{
    // 014: the CAB shell's start, from its module catalog through the sign-in at the application server to the ribbon.
    [Collection("CMS settings")]
    public class ShellStartTests : IClassFixture<ShellStartTests.Server>
    {
        /// <summary>
        /// The application server's stand-in at the address the smart client's ServiceEndPoint setting names, for the
        /// whole class as for a program's whole run (the shell's services keep their channels to it).
        /// </summary>
        public sealed class Server : IDisposable
        {
            private readonly IDisposable host = ApplicationServer.ApplicationServerHost.Open(new Uri(LANBEREX.SmartClient.Infrastructure.Library.Properties.Settings.Default.ServiceEndPoint),
                new Dictionary<string, string> { { "admin", "admin" } });

            public Server()
            {
                // The firm's accounting configuration, as set up on its server: the accounting module (107) starts from it.
                var configuration = new System.ServiceModel.ChannelFactory<LANBEREX.WebService.ServiceContracts.IConfigurationService>(LANBEREX.Infrastructure.Library.WCF.ServiceUtils.GetDefaultBinding(),
                    new System.ServiceModel.EndpointAddress(new Uri(new Uri(LANBEREX.SmartClient.Infrastructure.Library.Properties.Settings.Default.ServiceEndPoint), "bd/service/3.2.9/configuration")));
                configuration.CreateChannel().SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "config://SelbeRa/Accounting/General", "Global",
                    LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Pack(new LANBEREX.Accounting.Interface.Configuration.AccountingConfig()), null);
                configuration.Close();
            }

            public void Dispose()
            {
                host.Dispose();
            }
        }

        public ShellStartTests(Server server)
        {
        }

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The shell with the catalog given in place of the one beside the program.</summary>
        private class Shell : ShellApplication
        {
            public string Catalog;
            public readonly ErrorRecorder Errors = new ErrorRecorder();

            protected override void AfterShellCreated()
            {
                base.AfterShellCreated();
                typeof(ShellApplication).GetField("_syncContext", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Errors);
            }

            protected override void AddServices()
            {
                base.AddServices();
                ((Microsoft.Practices.CompositeUI.Services.FileCatalogModuleEnumerator)RootWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleEnumerator>()).CatalogFilePath = Catalog;
                RootWorkItem.Services.Remove<Microsoft.Practices.CompositeUI.Services.IModuleLoaderService>();
                RootWorkItem.Services.AddNew<Loader, Microsoft.Practices.CompositeUI.Services.IModuleLoaderService>();
            }
        }

        /// <summary>
        /// The shell's module loader, with the services of 024 (left out: see RunShell) that the accounting module (107)
        /// stands on registered before it loads, as 024's module controller registers them.
        /// </summary>
        private class Loader : Microsoft.Practices.CompositeUI.Services.IModuleLoaderService
        {
            public void Load(Microsoft.Practices.CompositeUI.WorkItem workItem, params Microsoft.Practices.CompositeUI.Configuration.IModuleInfo[] modules)
            {
                var shellLoader = new LANBEREX.SmartClient.Infrastructure.Library.Services.ShellModuleLoaderService();
                int accounting = Array.FindIndex(modules, m => m.AssemblyFile.StartsWith("107_"));
                shellLoader.Load(workItem, modules.Take(accounting).ToArray());
                var controller = workItem.WorkItems.AddNew<LANBEREX.SmartClient.Infrastructure.Interface.ControlledWorkItem<IxmeVex.Infrastructure.Client.ModuleController>>().Controller;
                controller.GetType().GetMethod("AddServices", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, null);
                shellLoader.Load(workItem, modules.Skip(accounting).ToArray());
            }
        }

        /// <summary>
        /// Takes the errors the shell sends to its error dialog (a modal dialog that no one closes here) and keeps them.
        /// </summary>
        private class ErrorRecorder : SynchronizationContext
        {
            public readonly List<Exception> Shown = new List<Exception>();

            public override void Send(SendOrPostCallback d, object state)
            {
                Shown.AddRange(d.Target.GetType().GetFields().Select(f => f.GetValue(d.Target)).OfType<Exception>());
            }
        }

        /// <summary>
        /// Runs the shell on its catalog but the To-Do Bar (024: its list of notifications is a paged list that this
        /// Mono's WCF cannot send, it reads no [ServiceKnownType]) and the documents integration (014: its sign-in goes
        /// on to the documents server, which is not here; 004, whose ribbon asks that server's roles, gives way to the
        /// business core it derives from, 021, and 106, which files through 014's distributor, to the accounting it derives
        /// from, 107), with the application server's stand-in; signs in on the
        /// sign-in form; onRibbon is called on the shown ribbon until it returns true, then the shell closes.
        /// Gives the sign-in form's title.
        /// </summary>
        private static string RunShell(Func<Shell, RibbonCMSDesktop, bool> onRibbon)
        {
            string catalog = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(catalog, System.IO.File.ReadAllText("ProfileCatalog.xml").Replace("<ModuleInfo AssemblyFile=\"024_IxmeVexInfrastructureClient.dll\" />", "")
                .Replace("<ModuleInfo AssemblyFile=\"014_CMSLibrary.dll\" />", "").Replace("004_IxmeVexBusinessCoreClient.dll", "021_LANBEREXSmartClient.dll")
                .Replace("106_IxmeVexAccountingClient.dll", "107_LANBEREXSmartClientAccounting.dll"));
            var signedIn = Thread.CurrentPrincipal;
            var app = new Shell { Catalog = catalog };
            string signInTitle = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form signIn = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "AuthenticationForm" && f.Visible);
                // The form takes its user's input once its presenter has handed it the sign-in's arguments (its OnLoad).
                if (signIn != null && signInTitle == null && Field<object>(signIn, "authArgs") != null)
                {
                    signInTitle = signIn.Text;
                    SignIn(signIn);
                }
                RibbonCMSDesktop shell = Application.OpenForms.OfType<RibbonCMSDesktop>().FirstOrDefault(f => f.Visible);
                if (shell != null && onRibbon(app, shell))
                {
                    timer.Stop();
                    shell.Close();
                }
            };

            {
                try
                {
                    timer.Start();
                    // The accounting module sets up the process's object maps at its start: each run here is a program's run.
                    AutoMapper.Mapper.Reset();
                    app.Run();
                }
                finally
                {
                    timer.Dispose();
                    System.IO.File.Delete(catalog);
                    Thread.CurrentPrincipal = signedIn;
                    // The shell's error handlers are the program's: a later test's errors are not shown in its dialog.
                    MethodInfo threadException = typeof(ShellApplication).GetMethod("ApplicationThreadException", BindingFlags.Static | BindingFlags.NonPublic);
                    MethodInfo unhandled = typeof(ShellApplication).GetMethod("AppDomainUnhandledException", BindingFlags.Static | BindingFlags.NonPublic);
                    for (int i = 0; i < 2; i++)
                    {
                        Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), threadException);
                        AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), unhandled);
                    }
                }
            }
            Assert.True(app.Errors.Shown.Count == 0, string.Join(Environment.NewLine, app.Errors.Shown));
            return signInTitle;
        }

        private static void SignIn(Form signIn)
        {
            Field<TextEdit>(signIn, "txtUserName").Text = "admin";
            Field<TextEdit>(signIn, "txtPassword").Text = "admin";
            Field<ComboBoxEdit>(signIn, "serverComboBoxEdit").Text = new Uri(LANBEREX.SmartClient.Infrastructure.Library.Properties.Settings.Default.ServiceEndPoint).GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped);
            Field<SimpleButton>(signIn, "loginButton").PerformClick();
        }

        [Fact]
        public void TheShellLoadsItsCatalogsModulesSignsInAtTheApplicationServerAndShowsItsRibbon()
        {
            string user = null;
            string[] pages = null;
            string[] menu = null;
            string[] reports = null;
            string signInTitle = RunShell((app, shell) =>
            {
                user = Thread.CurrentPrincipal.Identity.Name;
                pages = shell.Ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray();
                menu = shell.Ribbon.Items.OfType<BarButtonItem>().Select(i => i.Caption).ToArray();
                reports = app.RootWorkItem.Services.Get<LANBEREX.SmartClient.Infrastructure.Interface.Services.IReportRegistryService>().FindReports().Select(r => r.DisplayName).ToArray();
                return true;
            });

            Assert.NotNull(signInTitle);
            Assert.Equal("admin", user);
            Assert.Contains("Home", pages);
            Assert.Contains("System Administration", pages);
            Assert.Contains("Check For Update", menu);
            // The accounting reports module (029) beside the accounting module's own reports.
            Assert.Contains("Trial Balance Report", reports);
            Assert.Contains("General Ledger Report", reports);
        }

        [Fact]
        public void TheAccountingModuleStartsWithTheShellShowsItsPagesAndItsUserSettingsPageStoresTheUsersPreferences()
        {
            string[] pages = null;
            LANBEREX.SmartClient.Infrastructure.Interface.SettingsViewItem accounting = null;
            LANBEREX.Infrastructure.Domain.ConfigurationSetting saved = null;
            RunShell((app, shell) =>
            {
                pages = shell.Ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray();
                // The options window's opening, as the accounting module's subscription takes it (the other modules' pages ask
                // services the stand-in does not serve).
                var options = app.RootWorkItem.WorkItems.AddNew<Microsoft.Practices.CompositeUI.WorkItem>();
                var opened = new LANBEREX.SmartClient.Infrastructure.Interface.SettingsViewOpenedEventArgs(options);
                app.RootWorkItem.WorkItems.FindByType<LANBEREX.SmartClient.Infrastructure.Interface.ControlledWorkItem<LANBEREX.SmartClient.Accounting.ModuleController>>().Single()
                    .Controller.OnOpenSettingsView(options, opened);
                accounting = opened.SettingsViewItems.Single(i => i.Name == "Accounting Settings");
                var userPage = (LANBEREX.SmartClient.Accounting.Views.AccountingUserConfigView)accounting.ChildItems.Single(i => i.SmartPart is LANBEREX.SmartClient.Accounting.Views.AccountingUserConfigView).SmartPart;
                userPage.LoadSettings();
                Field<CheckEdit>(userPage, "budgetNotificationsCheckEdit").Checked = false;
                Field<CheckEdit>(userPage, "autoStartTimerCheckEdit").Checked = true;
                userPage.Commit();
                saved = app.RootWorkItem.Services.Get<LANBEREX.WebService.ServiceContracts.IConfigurationService>().GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User,
                    "config://SelbeRa/Accounting/UserConfig", "Global", LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().UserID);
                return true;
            });

            Assert.Contains("Billing & Payments", pages);
            Assert.Contains("Office", pages);
            // The administrator's settings: the firm's pages, then the user's own.
            Assert.Contains("Divisions", accounting.ChildItems.Select(i => i.Name));
            Assert.Equal(new[] { "Users Interface Configuration", "Task Types" }, accounting.ChildItems.Skip(accounting.ChildItems.Count - 2).Select(i => i.Name));
            var preferences = LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Unpack<LANBEREX.SmartClient.Accounting.Configurations.AccountingUserConfig>(saved.ConfigData);
            Assert.False(preferences.DisableBudgetThresholdNotifications);
            Assert.True(preferences.AutoStartTimer);
        }

        [Fact]
        public void TheDocumentsIntegrationsSignInPassesTheApplicationServerAndStopsWhereTheDocumentsServerIsNotHere()
        {
            // 014's sign-in, as its module puts it in the shell's place, opened on the running shell.
            IxmeVex.Jalravel.Client.Views.AuthenticationForm form = null;
            IxmeVex.Jalravel.Client.Services.AuthenticationService service = null;
            string message = null;
            RunShell((app, shell) =>
            {
                if (form == null)
                {
                    service = new IxmeVex.Jalravel.Client.Services.AuthenticationService(app.RootWorkItem);
                    form = new IxmeVex.Jalravel.Client.Views.AuthenticationForm(service);
                    app.RootWorkItem.SmartParts.Add(form);
                    form.Show();
                    SignIn(form);
                }
                message = Field<DevExpress.XtraEditors.LabelControl>(form, "messageLabelControl").Text;
                if (string.IsNullOrEmpty(message))
                {
                    return false;
                }
                form.Close();
                return true;
            });

            Assert.StartsWith("The documents server cannot be reached", message);
            Assert.Equal(DialogResult.None, form.DialogResult);
            // Signed in at the application server only is not signed in.
            Assert.Null(service.Principal);
        }

        [Fact]
        public void TheUrlUpdateSourceReadsTheChannelsReleaseIndexAndOffersNoReleaseAboveItsMaximumVersion()
        {
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(ShellStartTests)));
            string requested = null;
            string feedUrl = "http://localhost:" + FreePort() + "/";
            var listener = new System.Net.HttpListener();
            listener.Prefixes.Add(feedUrl + "feed/");
            listener.Start();
            var serve = System.Threading.Tasks.Task.Run(() =>
            {
                System.Net.HttpListenerContext context = listener.GetContext();
                requested = context.Request.Url.AbsolutePath;
                byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"Assets\":[" + string.Join(",", new[] { "2.0.5", "2.1.0", "2.2.0" }.Select(v =>
                    "{\"PackageId\":\"IxmeVex\",\"Version\":\"" + v + "\",\"Type\":\"Full\",\"FileName\":\"IxmeVex-" + v + "-full.nupkg\",\"SHA1\":\"00\",\"Size\":1}")) + "]}");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            try
            {
                var source = new CMS.EvlaLin.UI.Velopack.UrlUpdateSource(feedUrl + "packages/", feedUrl + "feed/", new Version(2, 1, 0));
                Velopack.VelopackAssetFeed feed = source.GetReleaseFeed(null, "IxmeVex", "stable").Result;

                Assert.Equal("/feed/releases.stable.json", requested);
                Assert.Equal(new[] { "2.0.5", "2.1.0" }, feed.Assets.Select(a => a.Version.ToString()));
            }
            finally
            {
                serve.Wait(5000);
                listener.Close();
            }
        }
    }
}
