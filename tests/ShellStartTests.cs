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
    public class ShellStartTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The shell with the catalog given in place of the one beside the program.</summary>
        private class Shell : ShellApplication
        {
            public string Catalog;

            protected override void AddServices()
            {
                base.AddServices();
                ((Microsoft.Practices.CompositeUI.Services.FileCatalogModuleEnumerator)RootWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleEnumerator>()).CatalogFilePath = Catalog;
            }
        }

        /// <summary>
        /// Runs the shell on its catalog but the To-Do Bar (024: its list of notifications is a paged list that this
        /// Mono's WCF cannot send, it reads no [ServiceKnownType]) and the documents integration (014: its sign-in goes
        /// on to the documents server, which is not here; 004, whose ribbon asks that server's roles, gives way to the
        /// business core it derives from, 021), with the application server's stand-in; signs in on the
        /// sign-in form; onRibbon is called on the shown ribbon until it returns true, then the shell closes.
        /// Gives the sign-in form's title.
        /// </summary>
        private static string RunShell(Func<Shell, RibbonCMSDesktop, bool> onRibbon)
        {
            string catalog = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(catalog, System.IO.File.ReadAllText("ProfileCatalog.xml").Replace("<ModuleInfo AssemblyFile=\"024_IxmeVexInfrastructureClient.dll\" />", "")
                .Replace("<ModuleInfo AssemblyFile=\"014_CMSLibrary.dll\" />", "").Replace("004_IxmeVexBusinessCoreClient.dll", "021_LANBEREXSmartClient.dll"));
            var signedIn = Thread.CurrentPrincipal;
            var app = new Shell { Catalog = catalog };
            string signInTitle = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form signIn = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "AuthenticationForm" && f.Visible);
                if (signIn != null && signInTitle == null)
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

            using (ApplicationServer.ApplicationServerHost.Open(new Uri("net.tcp://localhost:8001/"), new Dictionary<string, string> { { "admin", "admin" } }))
            {
                try
                {
                    timer.Start();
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
            return signInTitle;
        }

        private static void SignIn(Form signIn)
        {
            Field<TextEdit>(signIn, "txtUserName").Text = "admin";
            Field<TextEdit>(signIn, "txtPassword").Text = "admin";
            Field<ComboBoxEdit>(signIn, "serverComboBoxEdit").Text = "localhost:8001";
            Field<SimpleButton>(signIn, "loginButton").PerformClick();
        }

        [Fact]
        public void TheShellLoadsItsCatalogsModulesSignsInAtTheApplicationServerAndShowsItsRibbon()
        {
            string user = null;
            string[] pages = null;
            string[] menu = null;
            string signInTitle = RunShell((app, shell) =>
            {
                user = Thread.CurrentPrincipal.Identity.Name;
                pages = shell.Ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray();
                menu = shell.Ribbon.Items.OfType<BarButtonItem>().Select(i => i.Caption).ToArray();
                return true;
            });

            Assert.NotNull(signInTitle);
            Assert.Equal("admin", user);
            Assert.Contains("Home", pages);
            Assert.Contains("System Administration", pages);
            Assert.Contains("Check For Update", menu);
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
            var listener = new System.Net.HttpListener();
            listener.Prefixes.Add("http://localhost:18081/feed/");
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
                var source = new CMS.EvlaLin.UI.Velopack.UrlUpdateSource("http://localhost:18081/packages/", "http://localhost:18081/feed/", new Version(2, 1, 0));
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
