using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Security;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using IxmeVex.Infrastructure.Client.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Interface;
using IxmeVex.Infrastructure.Client.Services;
using IxmeVex.Infrastructure.Service.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.BuilderStrategies;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Xunit;
using Label = LANBEREX.Infrastructure.Domain.Label;
using WindowSmartPartInfo = Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo;

namespace Program.Tests
{
    // 010/012/017/024/052: the smart client's infrastructure (decorators, the shell's services, the module's views
    // and services, the dashboard) as the client's shell and modules join them.
    public class SmartClientInfrastructureTests
    {
        /// <summary>The shell as 014 makes it (actions joined by the action strategy, a window workspace), running a test in place of its message loop.</summary>
        private class Shell : SmartClientApplication<WorkItem, Form>
        {
            public Action<WorkItem> Job;
            public Action<WorkItem> BeforeModules = root => { };
            public string Catalog;

            protected override void AddServices()
            {
                base.AddServices();
                ((Microsoft.Practices.CompositeUI.Services.FileCatalogModuleEnumerator)RootWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleEnumerator>()).CatalogFilePath = Catalog ?? "none.xml";
            }

            protected override void AddBuilderStrategies(Builder builder)
            {
                base.AddBuilderStrategies(builder);
                builder.Strategies.AddNew<ActionStrategy>(BuilderStage.Initialization);
            }

            protected override void AfterShellCreated()
            {
                base.AfterShellCreated();
                RootWorkItem.Workspaces.Add(new Windows(), "ModalWindows");
                BeforeModules(RootWorkItem);
            }

            protected override void Start()
            {
                Job(RootWorkItem);
            }
        }

        /// <summary>A window workspace that creates its SmartParts (so they load) without opening windows, and keeps what it showed.</summary>
        private class Windows : Workspace<Control, WindowSmartPartInfo>
        {
            public readonly List<Control> Shown = new List<Control>();

            protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
            {
                Shown.Add(smartPart);
                smartPart.CreateControl();
            }

            protected override void OnActivate(Control smartPart) { }

            protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo) { }

            protected override void OnHide(Control smartPart) { }

            protected override void OnClose(Control smartPart) { }
        }

        /// <summary>A service of the application server as a test answers it; unanswered calls give empty results.</summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<MethodInfo, object[], object> answer;

            private Fake(Func<MethodInfo, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Of(Func<MethodInfo, object[], object> answer = null)
            {
                return (T)new Fake<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                MethodInfo method = (MethodInfo)call.MethodBase;
                Type type = method.ReturnType;
                object result = answer(method, call.Args)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The sign-in as a test gives it: the user is signed in at once; re-authentications are counted.</summary>
        private class SignedIn : ISmartClientAuthenticationService
        {
            public int ReAuthentications;

            public IPrincipal Principal { get; private set; }

            public void Authenticate()
            {
                SignIn();
                Principal = Thread.CurrentPrincipal;
            }

            public void Authenticate(string userName, string password, bool useSspi)
            {
                Authenticate();
            }

            public bool ReAuthenticate()
            {
                ReAuthentications++;
                Authenticate();
                return true;
            }

            public void Logout()
            {
            }
        }

        private class TaskWidget : EmptyWidget
        {
        }

        private static void SignIn(params IPermission[] entitlements)
        {
            User user = new User { UserID = 7, UserName = "jo", SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(user, new Group[0], new PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], entitlements.ToList());
        }

        [Fact]
        public void DecoratedListTracksEditsAndMirrorsAddsAndRemovesOntoTheEntities()
        {
            var labels = new List<Label> { new Label { LabelID = 1, Name = "Urgent" }, new Label { LabelID = 2, Name = "Billing" } };
            var list = new DecoratedItemTrackingList<Label, LabelDecorator>(labels, l => new LabelDecorator(l));

            list[0].Name = "Very urgent";
            var added = new LabelDecorator(new Label { Name = "Trust" });
            list.Add(added);
            var removed = list[1];
            list.Remove(removed);

            Assert.Equal("Very urgent", labels[0].Name);
            Assert.Equal(new[] { "Very urgent", "Trust" }, labels.Select(l => l.Name));
            Assert.Same(list[0], list.GetChanges(EntityChangeType.Updated).Single());
            Assert.Same(added, list.GetChanges(EntityChangeType.Added).Single());
            Assert.Same(removed, list.GetChanges(EntityChangeType.Deleted).Single());
        }

        [Fact]
        public void TheOptionsWindowListsTheSettingsPagesTheModulesContribute()
        {
            SignIn();
            string[] pages = null;
            var shell = new Shell
            {
                Job = root =>
                {
                    root.Services.Add<IConfigurationService>(Fake<IConfigurationService>.Of());
                    root.Services.Add<IMessageBoxService>(new DetailedMessageBoxService());
                    root.Services.Add<ISmartClientService>(Fake<ISmartClientService>.Of());
                    var module = root.WorkItems.AddNew<ControlledWorkItem<LANBEREX.SmartClient.Infrastructure.Module.ModuleController>>();
                    module.Items.AddNew<ModuleActions>();
                    root.Services.Get<IActionCatalogService>().Execute("OpenOptionsView", root, this, null);
                    // The window is modal in the shell: the view is gone once the action returns, its page list is kept.
                    SettingsView options = ((Windows)root.Workspaces["ModalWindows"]).Shown.OfType<SettingsView>().Single();
                    NavBarControl navBar = (NavBarControl)typeof(SettingsView).GetField("navBarControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options);
                    pages = navBar.Groups.Cast<NavBarGroup>().SelectMany(g => new[] { g.Caption }.Concat(g.ItemLinks.Select(l => l.Item.Caption))).ToArray();
                }
            };

            shell.Run();

            Assert.Equal(new[] { "General", "Language Settings", "My Preferences" }, pages);
        }

        [Fact]
        public void TheSecurityEntityEditorRefusesAUserWithoutNameOrWithPasswordsThatDiffer()
        {
            SignIn();
            var workItem = new WorkItem();
            workItem.Services.Add<IProfileService>(Fake<IProfileService>.Of());
            workItem.Services.Add<IBusinessCoreService>(Fake<IBusinessCoreService>.Of());
            workItem.Services.Add<IEntityTranslatorService>(Fake<IEntityTranslatorService>.Of());
            workItem.Services.Add<IActionCatalogService>(Fake<IActionCatalogService>.Of());
            var editor = workItem.SmartParts.AddNew<SecurityEntityEditView>();
            Func<string, TextEdit> field = name => (TextEdit)typeof(SecurityEntityEditView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
            editor.CreateUser();

            field("userNameTextBox").Text = "";
            field("passwordTextBox").Text = "secret";
            field("confirmPasswordTextBox").Text = "secrets";
            field("emailIDTextEdit").Text = "not an address";

            Assert.False(editor.ValidateChildren());
            var errors = (DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider)typeof(LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView)
                .GetField("ErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
            Assert.Equal("User name cannot be empty", errors.GetError(field("userNameTextBox")));
            Assert.Equal("Confirm password must be the same as password", errors.GetError(field("confirmPasswordTextBox")));
            Assert.Equal("Email ID should be email format or empty", errors.GetError(field("emailIDTextEdit")));

            field("userNameTextBox").Text = "jo";
            field("confirmPasswordTextBox").Text = "secret";
            field("emailIDTextEdit").Text = "jo@firm.example";
            Assert.True(editor.ValidateChildren());
        }

        [Fact]
        public void TheProgressViewShowsProgressAndClosesWhenTheWorkIsDone()
        {
            // Mono's WinForms context marshals to the thread that first used it, which another test
            // may have taken and which pumps no messages here: the view reports on the test's own thread.
            SynchronizationContext previous = SynchronizationContext.Current;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                ProgressViewShowsProgressAndCloses();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }

        private static void ProgressViewShowsProgressAndCloses()
        {
            var workItem = new WorkItem();
            workItem.Services.AddNew<LANBEREX.SmartClient.Infrastructure.Library.Services.WorkspaceLocatorService, IWorkspaceLocatorService>();
            var workspace = new Windows();
            workItem.Workspaces.Add(workspace, "Progress");
            var view = workItem.SmartParts.AddNew<ProgressInfoView>();
            workspace.Show(view);
            IProgressCallback progress = view;

            progress.ProgressUpdated(new ProgressCallbackArgs { Percentage = 40, Message = "Posting" });
            Assert.Equal(40, view.Percentage);
            Assert.Contains(view, workspace.SmartParts);

            progress.ProgressUpdated(new ProgressCallbackArgs { Percentage = 100, Completed = true });
            Assert.DoesNotContain(view, workspace.SmartParts);
            Assert.True(view.IsDisposed);
        }

        [Fact]
        public void TheLicenceRegistryGrantsNothingWhenTheServerDoesNotAnswer()
        {
            var workItem = new WorkItem();
            var registry = new LicenseRegistryService(workItem);
            workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated"].Fire(this,
                new ServiceEndPointEventArgs(new[] { new ServiceEndPointInfo { ServiceInfo = new ServiceDescriptor { ServiceName = "SelbeRa" },
                    ServiceUri = new Uri(LANBEREX.SmartClient.Infrastructure.Library.Properties.Settings.Default.ServiceEndPoint) } }),
                null, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);

            // Nothing listens at the server's address here: the call fails (on Mono at the socket) and no licence is given.
            Assert.ThrowsAny<Exception>(() => registry.GetLicenses());
        }

        [Fact]
        public void TheDashboardShowsAnEmptyWidgetInPlaceOfOneTheUserMayNotSee()
        {
            var workItem = new WorkItem();
            var registry = new DashboardRegistry();
            workItem.Services.Add<IDashboardService>(Fake<IDashboardService>.Of());
            workItem.Services.Add<IProfileService>(Fake<IProfileService>.Of());
            workItem.Services.Add<IEntityTranslatorService>(Fake<IEntityTranslatorService>.Of());
            workItem.Services.Add<IDashboardRegistry>(registry);
            registry.RegisterWidget<TaskWidget>("tasks", "My Tasks").UsingDataProvider(() => Fake<IDashboardDataProvider>.Of());

            SignIn(new IxmeVex.Infrastructure.Interface.Security.DashboardPermission("tasks"));
            IDashboardWidget allowed = registry.CreateWidget("tasks");
            SignIn();
            IDashboardWidget hidden = registry.CreateWidget("tasks");

            Assert.IsType<TaskWidget>(allowed);
            Assert.IsType<EmptyWidget>(hidden);
            Assert.Equal("My Tasks", hidden.Caption);
        }

        /// <summary>A widget that keeps the data the dashboard hands it.</summary>
        private class Shown : IxmeVex.Infrastructure.Client.Interface.Views.DashboardWidget
        {
            public object Data;

            public override void SetData(object data) { Data = data; }
        }

        [Fact]
        public void ADashboardWidgetWhoseDataFailsToLoadLeavesTheOthersLoadedAndNoneLoading()
        {
            var module = new IxmeVex.Infrastructure.Client.Interface.Views.DashboardModule();
            var failing = new Shown { DataProvider = Fake<IDashboardDataProvider>.Of((m, a) => System.Threading.Tasks.Task.FromException<object>(new InvalidOperationException("The server is down."))) };
            var next = new Shown { DataProvider = Fake<IDashboardDataProvider>.Of((m, a) => System.Threading.Tasks.Task.FromResult<object>("figures")) };
            module.AddWidget(failing);
            module.AddWidget(next);

            var error = Assert.Throws<AggregateException>(() => module.LoadData().Wait());

            Assert.Equal("The server is down.", error.InnerException.Message);
            Assert.False(failing.IsLoading);
            Assert.False(next.IsLoading);
            Assert.Equal("figures", next.Data);
        }

        [Fact]
        public void TheShellLoadsTheInfrastructureModuleOfItsCatalogIntoItsMenus()
        {
            string catalog = Path.GetTempFileName();
            File.WriteAllText(catalog, "<SolutionProfile><Modules><ModuleInfo AssemblyFile=\"017_LANBEREXSmartClientInfrastructur.dll\" /></Modules></SolutionProfile>");
            var applicationMenu = new PopupMenu();
            var headerToolbar = new BarItemLinkCollection();
            var connectionMenu = new PopupMenu();
            string[][] menus = null;
            var shell = new Shell
            {
                Catalog = catalog,
                BeforeModules = root =>
                {
                    root.Services.Add<ISmartClientAuthenticationService>(new SignedIn());
                    root.UIExtensionSites.RegisterSite("ApplicationMenu", new BarLinksCollectionUIAdapter(applicationMenu.ItemLinks, null));
                    root.UIExtensionSites.RegisterSite("HeaderToolbar", new BarLinksCollectionUIAdapter(headerToolbar, null));
                    root.UIExtensionSites.RegisterSite("ConnectionStatusMenu", new BarLinksCollectionUIAdapter(connectionMenu.ItemLinks, null));
                },
                // The shell's menus as they stand once the modules have loaded (closing the shell withdraws them).
                Job = root => menus = new[] { applicationMenu.ItemLinks, headerToolbar, connectionMenu.ItemLinks }
                    .Select(links => links.Select(l => l.Item.Caption).ToArray()).ToArray()
            };

            shell.Run();
            File.Delete(catalog);

            Assert.Equal(new[] { "Accounts Options", "Help" }, menus[0]);
            Assert.Equal(new[] { "Help" }, menus[1]);
            Assert.Equal(new[] { "Edit My Account..." }, menus[2]);
        }

        [Fact]
        public void SavingReportsAsPdfCollatesThemIntoOneFileInTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var pdf = new SavePdfDistributor();
            IDistributorConfig config = pdf.CreateConfig(null);
            config.GetType().GetProperty("LocalFolderPath").SetValue(config, folder);
            config.GetType().GetProperty("CollateToSinglePdf").SetValue(config, true);
            config.GetType().GetProperty("CollationKey").SetValue(config, "Statements");
            var items = new[] { "Statement A", "Statement B" }.Select(title =>
            {
                var item = new GenericDistributableItem { Distributable = new DevExpress.XtraReports.UI.XtraReport(), DistributionProcessStatus = DistributionProcessStatus.Selected };
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = title;
                return item;
            }).ToList();

            var failures = new List<string>();
            new WorkItem().Services.AddNew<DistributionService, IDistributionService>().DistributeItems(items, new Dictionary<IDistributor, IDistributorConfig> { { pdf, config } },
                new DistributionCallbacks { OnProcessed = (item, result) => failures.AddRange(result.Channels.Values.Where(c => !c.Success).Select(c => c.Message)) }).Wait();
            Assert.Empty(failures);

            // The merged file holds the pages of both reports; the single files are removed.
            var single = new MemoryStream();
            new DevExpress.XtraReports.UI.XtraReport().ExportToPdf(single);
            single.Position = 0;
            Assert.Equal(new[] { Path.Combine(folder, "Statements.pdf") }, Directory.GetFiles(folder));
            Assert.Equal(2 * new Aspose.Pdf.Document(single).Pages.Count, new Aspose.Pdf.Document(Path.Combine(folder, "Statements.pdf")).Pages.Count);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SavingTwoReportsOfOneTitleAsPdfKeepsBothFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var pdf = new SavePdfDistributor();
            IDistributorConfig config = pdf.CreateConfig(null);
            config.GetType().GetProperty("LocalFolderPath").SetValue(config, folder);
            var items = new[] { "Statement", "Statement" }.Select(title =>
            {
                var item = new GenericDistributableItem { Distributable = new DevExpress.XtraReports.UI.XtraReport(), DistributionProcessStatus = DistributionProcessStatus.Selected };
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = title;
                return item;
            }).ToList();

            new WorkItem().Services.AddNew<DistributionService, IDistributionService>().DistributeItems(items, new Dictionary<IDistributor, IDistributorConfig> { { pdf, config } }, null).Wait();

            Assert.Equal(2, Directory.GetFiles(folder, "*.pdf").Length);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheClientKeepsThisMachinesSettingsItselfAndCachesTheServersForAMinute()
        {
            int serverCalls = 0;
            var server = Fake<IConfigurationService>.Of((method, args) =>
            {
                if (method.Name != "GetConfig") return null;
                serverCalls++;
                return new ConfigurationSetting { ConfigData = "server's" };
            });
            var configuration = new ClientConfigurationService(server);

            configuration.SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System, "config://sign-in", "Global", "last user", null);

            Assert.Equal("last user", configuration.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System, "config://sign-in", "Global", null).ConfigData);
            Assert.Equal("server's", configuration.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User, "config://view", "Global", 7).ConfigData);
            Assert.Equal("server's", configuration.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User, "config://view", "Global", 7).ConfigData);
            Assert.Equal(1, serverCalls);
        }

        [Fact]
        public void TheToDoBarListsTheUsersNotificationsAndDismissesOne()
        {
            var dismissed = new List<Guid>();
            var notes = new[] { new NotificationData { NotificationID = Guid.NewGuid(), NotificationType = "Note" }, new NotificationData { NotificationID = Guid.NewGuid(), NotificationType = "Note" } };
            var server = Fake<INotificationService>.Of((method, args) =>
            {
                if (method.Name == "Find") return new PagedList<NotificationData>(notes, notes.Length, 0, 100);
                if (method.Name == "Dismiss") dismissed.Add((Guid)args[0]);
                return null;
            });
            var workItem = new WorkItem();
            workItem.Services.Add<INotificationService>(server);
            workItem.Services.Add<IMessageBoxService>(new DetailedMessageBoxService());
            workItem.Services.Add<IConfigurationService>(Fake<IConfigurationService>.Of());
            workItem.Services.Add<IEntityTranslatorService>(Fake<IEntityTranslatorService>.Of());
            workItem.Services.Add<ISmartClientService>(Fake<ISmartClientService>.Of());
            workItem.Services.AddNew<NotificationClientService, IxmeVex.Infrastructure.Client.Interface.INotificationClientService>();
            var workspace = new Windows();
            workItem.Workspaces.Add(workspace, "Dock");
            var toDoBar = workItem.SmartParts.AddNew<IxmeVex.Infrastructure.Client.Views.NotificationListView>();

            workspace.Show(toDoBar);

            var shown = ((BindingSource)typeof(IxmeVex.Infrastructure.Client.Views.NotificationListView)
                .GetField("notificationsBindingSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(toDoBar)).List;
            Assert.Equal(notes.Select(n => n.NotificationID), shown.Cast<IxmeVex.Infrastructure.Client.Interface.UINotification>().Select(n => n.NotificationID));
            ((SimpleButton)typeof(IxmeVex.Infrastructure.Client.Views.NotificationListView)
                .GetField("dismissButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(toDoBar)).PerformClick();
            Assert.Equal(new[] { notes[0].NotificationID }, dismissed);
        }

        public interface IRates
        {
            decimal GetRate(string code);
        }

        /// <summary>Pages of 'row N' strings; while Fails is set each page fetch throws, as a lost connection does.</summary>
        private class Pages : AsyncListServer<string>
        {
            public bool Fails;

            protected override void Apply(DevExpress.Data.Filtering.CriteriaOperator filterCriteria, ICollection<DevExpress.Data.ServerModeOrderDescriptor> sortInfo) { }

            protected override object GetKey(string item) { return item; }

            protected override int GetCount() { return 300; }

            protected override string[] GetValues(int pageIndex, int pageSize)
            {
                if (Fails) throw new TimeoutException();
                return Enumerable.Range(pageIndex * pageSize, pageSize).Select(i => "row " + i).ToArray();
            }
        }

        [Fact]
        public void APagedListWhosePageFailedToLoadFetchesThatPageAgainOnTheNextRead()
        {
            var pages = new Pages();
            System.Collections.IList rows = pages;
            Assert.Equal("row 0", rows[0]);

            pages.Fails = true;
            Assert.Throws<TimeoutException>(() => rows[150]);
            pages.Fails = false;

            Assert.Equal("row 150", rows[150]);
        }

        [Fact]
        public void AServiceCallRefusedForAnExpiredSignInIsSignedInAgainAndRetriedOnceWhileTheStatusBarShowsWork()
        {
            var workItem = new WorkItem();
            var signIn = new SignedIn();
            workItem.Services.Add<ISmartClientAuthenticationService>(signIn);
            var statuses = new List<string>();
            var security = new LANBEREX.SmartClient.Infrastructure.Library.Aspects.ClientSecurityInterceptor();
            var activity = new LANBEREX.SmartClient.Infrastructure.Library.Aspects.ServiceActivityInterceptor();
            workItem.Items.Add(security);
            workItem.Items.Add(activity);
            workItem.EventTopics["StatusUpdate"].AddSubscription(new StatusLog(statuses), "Log", workItem, Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.Publisher);
            int calls = 0;
            var proxy = new Spring.Aop.Framework.ProxyFactoryObject { Interfaces = new[] { typeof(IRates) } };
            proxy.AddAdvice(activity);
            proxy.AddAdvice(security);
            proxy.AddAdvice(new AnswerAfterExpiry(() => ++calls));
            var rates = (IRates)proxy.GetObject();

            Assert.Equal(2m, rates.GetRate("AUD"));
            Assert.Equal(2, calls);
            Assert.Equal(1, signIn.ReAuthentications);
            Assert.Same(signIn.Principal, Thread.CurrentPrincipal);
            Assert.Equal(new[] { "Working... shown", "Working... cancelled" }, statuses);
        }

        /// <summary>The server side of the call: the first call finds the sign-in expired, the next one answers.</summary>
        private class AnswerAfterExpiry : AopAlliance.Intercept.IMethodInterceptor
        {
            private readonly Func<int> count;

            public AnswerAfterExpiry(Func<int> count)
            {
                this.count = count;
            }

            public object Invoke(AopAlliance.Intercept.IMethodInvocation invocation)
            {
                if (count() == 1)
                {
                    throw FaultUtils.CreateFaultException(new AuthenticationFault());
                }
                return 2m;
            }
        }

        public class StatusLog
        {
            private readonly List<string> statuses;

            public StatusLog(List<string> statuses)
            {
                this.statuses = statuses;
            }

            public void Log(object sender, StatusEventArgs e)
            {
                statuses.Add(e.Message + (e.CancelMessage ? " cancelled" : " shown"));
            }
        }
    }
}
