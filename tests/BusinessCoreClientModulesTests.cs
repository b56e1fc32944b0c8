using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.DataDriven;
using CMS.Business.Feature.Shared;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using IxmeVex.Infrastructure.Client.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Jalravel.Interface.Services;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Domain.Exceptions;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Xunit;

namespace Program.Tests
{
    // 004 and 049 (the business core integrated with the documents server: its module in the shell's catalog in
    // place of 021's, and the Irish variant in place of 004's), the Irish installation's catalog (049 and 104), 106's views
    // and 068's AML views.
    public class BusinessCoreClientModulesTests
    {
        /// <summary>A service as a test answers it (by method name); unanswered calls give empty results.</summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            private Fake(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Of(Func<string, object> answer = null)
            {
                return Of((m, args) => answer?.Invoke(m));
            }

            public static T Of(Func<string, object[], object> answer)
            {
                return (T)new Fake<T>(answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer(call.MethodName, call.InArgs)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                        : type.IsInterface && type.IsGenericType ? Array.CreateInstance(type.GetGenericArguments()[0], 0)
                        : type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type)
                        : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The shell as 014 makes it, with the catalog given, running a test in place of its message loop.</summary>
        private class Shell : SmartClientApplication<WorkItem, Form>
        {
            public string Catalog;
            public Action<WorkItem> BeforeModules;
            public Action<WorkItem> Job;

            protected override void AddServices()
            {
                base.AddServices();
                ((Microsoft.Practices.CompositeUI.Services.FileCatalogModuleEnumerator)RootWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleEnumerator>()).CatalogFilePath = Catalog;
            }

            protected override void AddBuilderStrategies(Microsoft.Practices.ObjectBuilder.Builder builder)
            {
                base.AddBuilderStrategies(builder);
                builder.Strategies.AddNew<LANBEREX.SmartClient.Infrastructure.Library.BuilderStrategies.ActionStrategy>(Microsoft.Practices.ObjectBuilder.BuilderStage.Initialization);
            }

            protected override void AfterShellCreated()
            {
                base.AfterShellCreated();
                BeforeModules(RootWorkItem);
            }

            protected override void Start()
            {
                Job(RootWorkItem);
            }
        }

        /// <summary>The shell's main workspace, creating what it shows without opening windows.</summary>
        private class MainWorkspace : Workspace<Control, SmartPartInfo>
        {
            public readonly List<Control> Shown = new List<Control>();

            protected override void OnShow(Control smartPart, SmartPartInfo smartPartInfo)
            {
                Shown.Add(smartPart);
                smartPart.CreateControl();
            }

            protected override void OnActivate(Control smartPart) { }

            protected override void OnApplySmartPartInfo(Control smartPart, SmartPartInfo smartPartInfo) { }

            protected override void OnHide(Control smartPart) { }

            protected override void OnClose(Control smartPart) { }
        }

        private static object GetField(Type owner, string name)
        {
            return owner.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        private static void SetField(Type owner, object target, string name, object value)
        {
            owner.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Runs the shell on a catalog of the given modules, signed in as the application server's "admin" (granted
        /// every smart-client permission) and at the documents server as a user with no roles, where the features
        /// given are access-controlled (the documents server's role check: its feature list and the user's roles).
        /// </summary>
        private static void RunShell(IEnumerable<string> modules, string[] features, Action<WorkItem, RibbonControl, MainWorkspace> job, Action<WorkItem> services = null)
        {
            string catalog = Path.GetTempFileName();
            File.WriteAllText(catalog, "<SolutionProfile><Modules>" + string.Concat(modules.Select(m => "<ModuleInfo AssemblyFile=\"" + m + "\" />")) + "</Modules></SolutionProfile>");
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(BusinessCoreClientModulesTests)));
            var signedIn = Thread.CurrentPrincipal;
            var user = new User { UserID = 7, UserName = "admin", SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(user, new Group[0], new LANBEREX.Infrastructure.Interface.PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());

            object previousRoles = GetField(typeof(RoleController), "instance"), previousFeatures = GetField(typeof(FeatureCache), "_instance");
            IUserInfo previousUser = Authentication.Instance.LoggedOnUser;
            var roles = (RoleController)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RoleController));
            SetField(typeof(RoleController), roles, "userMgmtSession", Fake<IUserMgmtSession>.Of(m => m == "GetUserByID" ? Fake<IUserInfo>.Of(n => n == "get_UserRoles" ? new ArrayList() : null) : null));
            SetField(typeof(RoleController), null, "instance", roles);
            var featureCache = (FeatureCache)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FeatureCache));
            SetField(typeof(FeatureCache), featureCache, "_rwLock", new ReaderWriterLock());
            SetField(typeof(FeatureCache), featureCache, "_cache", features.ToDictionary(f => f, f => Fake<IFeature>.Of(m => m == "get_Name" ? f : null), StringComparer.OrdinalIgnoreCase));
            SetField(typeof(FeatureCache), null, "_instance", featureCache);
            Authentication.Instance.LoggedOnUser = Fake<IUserInfo>.Of(m => m == "get_ID" ? 12 : null);

            var ribbon = new RibbonControl();
            var main = new MainWorkspace();
            var shell = new Shell
            {
                Catalog = catalog,
                BeforeModules = root =>
                {
                    root.UIExtensionSites.RegisterSite("MainMenu", new RibbonPageCollectionUIAdapter(ribbon.Pages));
                    root.Workspaces.Add(new DockingWorkspace(new DockManager()), "ShellDockingWorkspace");
                    root.Workspaces.Add(main, "MainWorkspace");
                    root.Services.Add<IBusinessCoreService>(Fake<IBusinessCoreService>.Of(m => m == "GetEmployeeByUserID" ? new EmployeeAggregate { Employee = new Employee(), Entity = new EntityAggregate { Entity = new Entity { FirstName = "Jo", LastName = "Bloggs", UserID = 7 } } } : null));
                    root.Services.Add<IConfigurationService>(Fake<IConfigurationService>.Of());
                    root.Services.Get<IEntityTranslatorService>().RegisterEntityTranslator(new EntityTranslator());
                    root.Services.Get<IEntityTranslatorService>().RegisterEntityTranslator(new EmployeeTranslator());
                    root.Services.Add<ISmartClientService>(Fake<ISmartClientService>.Of());
                    root.Services.Add<IStorageService>(Fake<IStorageService>.Of());
                    root.Services.Add<IReportService>(Fake<IReportService>.Of());
                    root.Services.Add<IProfileService>(Fake<IProfileService>.Of());
                    root.Services.Add<IPrintingService>(Fake<IPrintingService>.Of());
                    root.Services.Add<IMessageBoxService>(Fake<IMessageBoxService>.Of());
                    root.Services.Add<ILicenseRegistryService>(Fake<ILicenseRegistryService>.Of());
                    root.Services.Add<IxmeVex.Infrastructure.Service.Services.IDashboardService>(Fake<IxmeVex.Infrastructure.Service.Services.IDashboardService>.Of());
                    // The documents integration's mapping of the accounting ids to the documents server's: none here.
                    root.Services.Add<IIntegrationService>(Fake<IIntegrationService>.Of());
                    root.Services.AddNew<DashboardRegistry, IDashboardRegistry>();
                    root.Services.AddNew<FormatProviderRegistry, IFormatProviderRegistry>();
                    root.Services.AddNew<XtraReportRegistryService, IReportRegistryService>();
                    root.Services.AddNew<DistributionService, IDistributionService>();
                    services?.Invoke(root);
                },
                Job = root => job(root, ribbon, main)
            };

            try
            {
                shell.Run();
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
                Authentication.Instance.LoggedOnUser = previousUser;
                SetField(typeof(RoleController), null, "instance", previousRoles);
                SetField(typeof(FeatureCache), null, "_instance", previousFeatures);
                File.Delete(catalog);
            }
        }

        private static List<BarItem> Items(RibbonControl ribbon, string page)
        {
            return ribbon.Pages.Cast<RibbonPage>().Where(p => p.Text == page).SelectMany(p => p.Groups.Cast<RibbonPageGroup>())
                .SelectMany(g => g.ItemLinks.Cast<BarItemLink>()).Select(l => l.Item).ToList();
        }

        [Fact]
        public void TheIntegratedBusinessCoreJoinsTheShellWithItsManagementGroupsAndHidesClientCreationFromAUserWithoutTheRole()
        {
            string[] managementGroups = null;
            BarItem createClient = null;
            Type opened = null;
            RunShell(new[] { "004_IxmeVexBusinessCoreClient.dll" }, new[] { "Clients" }, (root, ribbon, main) =>
            {
                managementGroups = ribbon.Pages.Cast<RibbonPage>().Where(p => p.Text == "Management").SelectMany(p => p.Groups.Cast<RibbonPageGroup>()).Select(g => g.Text).ToArray();
                createClient = Items(ribbon, "Home").First(i => i.Caption == "Create Client");
                Items(ribbon, "Home").First(i => i.Caption == "Find Matters").PerformClick();
                opened = main.Shown.Last().GetType();
            });

            Assert.Contains("Data Management", managementGroups);
            Assert.Contains("Bulk Permissions", managementGroups);
            Assert.Equal(BarItemVisibility.Never, createClient.Visibility);
            Assert.Equal(typeof(LANBEREX.SmartClient.BusinessCore.Views.MatterListView), opened);
        }

        /// <summary>The application server's Irish accounting service (not here), as far as the module's start asks it.</summary>
        [ServiceContract(Name = "IIrishAccountingService")]
        public interface IIrishModuleConfig
        {
            [OperationContract, DataContractSerializerBehavior]
            IxmeVex.Accounting.Ireland.Interface.DataTypes.IrelandAccountingConfig GetModuleConfig();
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class IrishModuleConfig : IIrishModuleConfig
        {
            public IxmeVex.Accounting.Ireland.Interface.DataTypes.IrelandAccountingConfig GetModuleConfig()
            {
                return new IxmeVex.Accounting.Ireland.Interface.DataTypes.IrelandAccountingConfig();
            }
        }

        [Fact]
        public void TheIrishCatalogStartsTheIrishBusinessCoreAndAccountingWhoseCommandsAndReportsTheShellReaches()
        {
            // The Irish installation's catalog as shipped, but the infrastructure module and the documents integration, whose
            // sign-ins need the servers that are not here (their services are faked as above), and the To-Do Bar (its notifications do not
            // pass this Mono's WCF: see ShellStartTests; its services are faked below).
            var modules = System.Xml.Linq.XDocument.Load("ProfileCatalog.Ireland.xml").Descendants().Where(m => m.Name.LocalName == "ModuleInfo").Select(m => (string)m.Attribute("AssemblyFile"))
                .Except(new[] { "017_LANBEREXSmartClientInfrastructur.dll", "014_CMSLibrary.dll", "024_IxmeVexInfrastructureClient.dll" }).ToList();
            Exception refused = null;
            BarItem statutoryTransfer = null;
            LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo[] reports = null;
            var server = new ServiceHost(new IrishModuleConfig(), new Uri(new Uri(LANBEREX.SmartClient.Infrastructure.Library.Properties.Settings.Default.ServiceEndPoint), "bd/service/3.0.0/accounting/irish"));
            server.AddServiceEndpoint(typeof(IIrishModuleConfig), LANBEREX.Infrastructure.Library.WCF.ServiceUtils.GetDefaultBinding(), "");
            server.Open();
            try
            {
                // The accounting module sets up the process's object maps at its start: each run here is a program's run.
                AutoMapper.Mapper.Reset();
                RunShell(modules, new string[0], (root, ribbon, main) =>
                {
                    refused = Record.Exception(() => root.Services.Get<IActionCatalogService>().Execute("O:BusinessCore.EditMatter", root, null, 5L));
                    statutoryTransfer = ribbon.Pages.Cast<RibbonPage>().SelectMany(p => p.Groups.Cast<RibbonPageGroup>()).SelectMany(g => g.ItemLinks.Cast<BarItemLink>()).Select(l => l.Item).First(i => i.Caption == "Statutory Transfer");
                    reports = root.Services.Get<IReportRegistryService>().FindReports();
                }, root =>
                {
                    root.UIExtensionSites.RegisterSite("ApplicationMenu", new BarLinksCollectionUIAdapter(new PopupMenu().ItemLinks, null));
                    root.Services.Remove<IConfigurationService>();
                    root.Services.Add<IConfigurationService>(Fake<IConfigurationService>.Of((m, args) => m == "GetConfig" && (string)args[1] == "config://SelbeRa/Accounting/General" ? new ConfigurationSetting { ConfigData = LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Pack(new LANBEREX.Accounting.Interface.Configuration.AccountingConfig()) } : null));
                    root.Services.Add<LANBEREX.WebService.ServiceContracts.IAccountingService>(Fake<LANBEREX.WebService.ServiceContracts.IAccountingService>.Of());
                    root.Services.Add<LANBEREX.Accounting.Interface.Services.IBankFeedService>(Fake<LANBEREX.Accounting.Interface.Services.IBankFeedService>.Of());
                    // The To-Do Bar's (024) notifications and scheduled jobs, which the accounting stands on.
                    root.Services.Add<IxmeVex.Infrastructure.Client.Interface.INotificationClientService>(Fake<IxmeVex.Infrastructure.Client.Interface.INotificationClientService>.Of());
                    root.Services.Add<IxmeVex.Infrastructure.Client.Interface.Services.IJobSchedulerUIService>(Fake<IxmeVex.Infrastructure.Client.Interface.Services.IJobSchedulerUIService>.Of());
                    root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Fake<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
                    root.Services.AddNew<CMS.EvlaLin.UI.Services.FileToDistributor, IxmeVex.Jalravel.Interface.Services.IFileToDistributor>();
                });
            }
            finally
            {
                server.Close();
            }

            // 049's matter command, in the place of 004's, refuses a matter that the documents server does not hold.
            var fault = Assert.IsType<FaultException<MissingDataFault>>(refused);
            Assert.Contains("not setup in the documents database", fault.Message);
            Assert.Equal(typeof(IxmeVex.BusinessCore.Ireland.Client.ModuleActions), fault.TargetSite.DeclaringType);
            // 104's module controller on 107's ribbon, and its report module controller's reports on 029's.
            Assert.Equal(BarItemVisibility.Never, statutoryTransfer.Visibility);
            Assert.Contains("report://Accounting/Ireland/OutsourceMatterListingReport", reports.Select(r => r.ReportName));
            Assert.Contains("report://Accounting/Ireland/PIFeesAnalysisReport", reports.Select(r => r.ReportName));
            Assert.Equal(typeof(IxmeVex.Accounting.Ireland.Client.Reports.Controllers.ConsolidatedTaxReportController),
                reports.Single(r => r.ReportName == "report://Accounting/Report/ConsolidatedTaxReport").Controller);
        }

        [Fact]
        public void TheDesktopFindsTheAmlSnapInBesideItAndOffersItOnlyForOpenMattersAndClients()
        {
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(BusinessCoreClientModulesTests)));
            var snapIn = (IxmeVex.AML.Jalravel.Client.RiskSnapIn)SnapInManager.Instance.SnapIns.Cast<object>().Single(s => s is IxmeVex.AML.Jalravel.Client.RiskSnapIn);

            Assert.True(snapIn.IsSupported(Fake<ICaseInfoDescriptor>.Of(m => m == "get_Closed" ? false : null), null));
            Assert.True(snapIn.IsSupported(Fake<IClientInfoDescriptor>.Of(m => m == "get_Closed" ? false : null), null));
            Assert.False(snapIn.IsSupported(Fake<ICaseInfoDescriptor>.Of(m => m == "get_Closed" ? true : null), null));
            Assert.False(snapIn.IsSupported("a document", null));
        }

        [Fact]
        public void AMappedClientsTasksTabReadsItsRemindersOnceAndHandlesATickOnce()
        {
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(BusinessCoreClientModulesTests)));
            var client = new ClientInfoDescriptor("oe.client", 29201, "Smith Holdings", -1, "SMI01", false);
            int reads = 0;
            // The sessions that the desktop keeps once resolved are resolved anew here and after.
            FieldInfo clients = typeof(CMS.Business.Client.ClientMgmtSession).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo reminders = typeof(BusinessAdapter).GetField("reminderMgmtSession", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo users = typeof(CMS.Ui.User.UserSessionProxy).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
            object usersBefore = users.GetValue(null);
            clients.SetValue(null, null);
            reminders.SetValue(BusinessAdapter.Instance, null);
            users.SetValue(null, null);
            try
            {
                // The server's users and task styles, which the task list offers, are none here.
                Func<System.Runtime.Remoting.Messaging.IMethodCallMessage, object> none = call =>
                {
                    Type type = ((MethodInfo)call.MethodBase).ReturnType;
                    return type.GetConstructor(new[] { typeof(ArrayList) }) != null ? Activator.CreateInstance(type, new ArrayList())
                        : type.IsGenericType ? Activator.CreateInstance(type) : null;
                };
                using (StandInServer.Serve("UserMgmtSession", none))
                using (StandInServer.Serve("DataDrivenClientMgmtSession", call => (int)call.Args[0] == 29201 ? client : null))
                using (StandInServer.Serve("ReminderMgmtSession", call =>
                {
                    if (call.MethodName == "GetAllReminders" && call.Args[0] == (object)client)
                        Interlocked.Increment(ref reads);
                    return none(call);
                }))
                {
                    var tasks = new CMS.EvlaLin.UI.Views.TasksControl { IntegrationService = Fake<IIntegrationService>.Of(m => m == "GetJalravelID" ? (int?)29201 : null) };
                    tasks.CreateControl();
                    tasks.OnClientChanged(null, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient>(
                        new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient(new Client { ClientID = 4 })));

                    Assert.Equal(1, reads);
                    // A tick on a task is handed to the tab once (one question, one update).
                    var ticked = (Delegate)typeof(CMS.Ui.Diary.Beta.Features.TaskListViewControl).GetField("TaskChecked", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tasks.Control);
                    Assert.Single(ticked.GetInvocationList());
                }
            }
            finally
            {
                clients.SetValue(null, null);
                reminders.SetValue(BusinessAdapter.Instance, null);
                users.SetValue(null, usersBefore);
            }
        }

        private static InvoiceSummary Invoice(int daysAgo, decimal balance)
        {
            return new InvoiceSummary { Invoice = new LANBEREX.Infrastructure.Domain.Invoice { InvoiceDate = DateTime.Today.AddDays(-daysAgo), Balance = balance } };
        }

        [Fact]
        public void TheMattersFinancialSummaryAgesItsIssuedInvoicesIntoBandsThatAddUpToItsDebtors()
        {
            var invoices = new LANBEREX.Infrastructure.Interface.PagedList<InvoiceSummary>(new[] { Invoice(10, 100m), Invoice(30, 7m), Invoice(45, 200m), Invoice(100, 50m) }, 4, 0, 10);
            IList<LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.NameValuePair> ageing = null;
            RunShell(new[] { "004_IxmeVexBusinessCoreClient.dll" }, new string[0], (root, ribbon, main) =>
            {
                root.Services.Add<LANBEREX.WebService.ServiceContracts.IAccountingService>(Fake<LANBEREX.WebService.ServiceContracts.IAccountingService>.Of(m =>
                    m == "GetMatterAccountSummary" ? new MatterAccountSummary { SummaryAmounts = new Dictionary<SummaryAmountType, Amount>() } : m == "FindInvoicesByCriteria" ? invoices : null));
                root.Services.Add<LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>(Fake<LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>.Of(m => m == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
                root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Fake<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
                var view = root.SmartParts.AddNew<IxmeVex.Accounting.Client.Views.MatterCoverView>();
                var matter = new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter(new Matter { MatterID = 41 });
                matter.Client = new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient(new Client { Entity = new Entity { FirstName = "Jo", LastName = "Bloggs" } });
                root.EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(null, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter>(matter), null, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                root.EventTopics["Accounting.MatterEditAccountingMatterChanged"].Fire(null, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingMatter>(
                    new LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingMatter(new AccountingMatter { MatterID = 41 })), null, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                view.OnPageActivate();
                var bands = (BindingSource)typeof(IxmeVex.Accounting.Client.Views.MatterCoverView).GetField("ageingBindingSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                var waited = System.Diagnostics.Stopwatch.StartNew();
                while (bands.DataSource == null && waited.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                ageing = bands.DataSource as IList<LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.NameValuePair>;
            });

            Assert.Equal(new[] { "Current", "> 30 Days", "> 60 Days", "> 90 Days", "Total Debtors" }, ageing.Select(a => a.Name));
            Assert.Equal(new object[] { 107m, 200m, 0m, 50m, 357m }, ageing.Select(a => a.Value));
        }
    }
}
