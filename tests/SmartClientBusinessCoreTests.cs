using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.ApplicationUpdater.Client;
using SelbeRa.ApplicationUpdater.Interface;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraBars;
using Xunit;
using Task = LANBEREX.Infrastructure.Domain.Task;

namespace Program.Tests
{
    // 108/066/021 (the smart client's business core and accounting entities), the modules the shell's
    // catalog joins (021, 015, 072, 034) and 072's application updater, as the shell and the modules use them.
    public class SmartClientBusinessCoreTests
    {
        private class Licences : ILicenseRegistryService
        {
            public ApplicationLicense[] Granted = new ApplicationLicense[0];
            public ApplicationLicense[] GetLicenses() { return Granted; }
        }

        private class UpdateServer : IApplicationUpdaterService
        {
            public readonly List<string> Asked = new List<string>();
            public PackageManifest InstalledSeen;

            public UpdateInstruction GetUpdateManifest(string licenseKey, string applicationId, PackageManifest installedPackage)
            {
                Asked.Add(licenseKey + "/" + applicationId);
                InstalledSeen = installedPackage;
                return new UpdateInstruction { Action = UpdateActions.DownloadAndInstall };
            }

            public Stream DownloadImage(string requestKey, byte[] existingImageHash)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>A service of the application server as a test answers it; unanswered calls give empty results.</summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<MethodInfo, object[], object> answer;

            private Fake(Func<MethodInfo, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Of(Func<MethodInfo, object> answer = null)
            {
                return Of((m, args) => answer == null ? null : answer(m));
            }

            public static T Of(Func<MethodInfo, object[], object> answer)
            {
                return (T)new Fake<T>(answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                        : type.IsInterface && type.IsGenericType ? Array.CreateInstance(type.GetGenericArguments()[0], 0)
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

        /// <summary>The shell's main workspace, creating what it shows (so it loads) without opening windows.</summary>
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

        [Fact]
        public void TheShellLoadsTheBusinessCoreAndAdministrationModulesOfItsCatalogAndTheirRibbonsOpenTheirLists()
        {
            string catalog = Path.GetTempFileName();
            File.WriteAllText(catalog, "<SolutionProfile><Modules><ModuleInfo AssemblyFile=\"021_LANBEREXSmartClient.dll\" /><ModuleInfo AssemblyFile=\"015_SelbeRaManagement.dll\" /><ModuleInfo AssemblyFile=\"072_SelbeRaApplicationUpdaterClient.dll\" /><ModuleInfo AssemblyFile=\"034_IxmeVexLibrary.dll\" /></Modules></SolutionProfile>");
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(SmartClientBusinessCoreTests)));
            var signedIn = Thread.CurrentPrincipal;
            var user = new User { UserID = 7, UserName = "admin", SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(user, new Group[0], new LANBEREX.Infrastructure.Interface.PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            var ribbon = new RibbonControl();
            var dockManager = new DockManager();
            string[] pages = null;
            string[] docked = null;
            string[] menu = null;
            var main = new MainWorkspace();
            var applicationMenu = new PopupMenu();
            var shell = new Shell
            {
                Catalog = catalog,
                BeforeModules = root =>
                {
                    root.UIExtensionSites.RegisterSite("MainMenu", new RibbonPageCollectionUIAdapter(ribbon.Pages));
                    root.Workspaces.Add(new DockingWorkspace(dockManager), "ShellDockingWorkspace");
                    root.Workspaces.Add(main, "MainWorkspace");
                    root.UIExtensionSites.RegisterSite("ApplicationMenu", new BarLinksCollectionUIAdapter(applicationMenu.ItemLinks, null));
                    root.Services.Add<IBusinessCoreService>(Fake<IBusinessCoreService>.Of(m => m.Name == "GetEmployeeByUserID" ? new EmployeeAggregate { Employee = new Employee(), Entity = new EntityAggregate { Entity = new Entity { FirstName = "Jo", LastName = "Bloggs", UserID = 7 } } } : null));
                    root.Services.Add<IConfigurationService>(Fake<IConfigurationService>.Of());
                    // What 017's module, loaded before it, gives the business core.
                    root.Services.Get<IEntityTranslatorService>().RegisterEntityTranslator(new EntityTranslator());
                    root.Services.Get<IEntityTranslatorService>().RegisterEntityTranslator(new EmployeeTranslator());
                    root.Services.Add<ISmartClientService>(Fake<ISmartClientService>.Of());
                    root.Services.Add<IStorageService>(Fake<IStorageService>.Of());
                    root.Services.Add<IReportService>(Fake<IReportService>.Of());
                    root.Services.Add<IProfileService>(Fake<IProfileService>.Of());
                    root.Services.Add<IPrintingService>(Fake<IPrintingService>.Of());
                    root.Services.Add<IMessageBoxService>(Fake<IMessageBoxService>.Of());
                    root.Services.Add<ILicenseRegistryService>(Fake<ILicenseRegistryService>.Of());
                    root.Services.AddNew<FormatProviderRegistry, IFormatProviderRegistry>();
                    root.Services.AddNew<XtraReportRegistryService, IReportRegistryService>();
                    root.Services.AddNew<DistributionService, IDistributionService>();
                },
                Job = root =>
                {
                    pages = ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray();
                    docked = dockManager.Panels.Cast<DockPanel>().Select(p => p.Text).ToArray();
                    menu = applicationMenu.ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption).ToArray();
                    var items = ribbon.Pages.Cast<RibbonPage>().SelectMany(p => p.Groups.Cast<RibbonPageGroup>()).SelectMany(g => g.ItemLinks.Cast<BarItemLink>()).Select(l => l.Item).ToList();
                    items.First(i => i.Caption == "Manage Clients").PerformClick();
                    items.First(i => i.Caption == "View Current Users").PerformClick();
                }
            };

            try
            {
                shell.Run();
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
                File.Delete(catalog);
            }

            Assert.Contains("Home", pages);
            Assert.Contains("System Administration", pages);
            Assert.Equal(new[] { "Check For Update" }, menu);
            Assert.Equal(new[] { "Practice Explorer" }, docked);
            Assert.Equal(new[] { typeof(LANBEREX.SmartClient.BusinessCore.Views.ClientListView), typeof(SelbeRa.Management.Client.Views.UserListView) }, main.Shown.Select(v => v.GetType()));
        }

        private static PackageManifest Package(string code, string version, string file)
        {
            return new PackageManifest { Application = new ApplicationInfo { ApplicationCode = code, ApplicationName = code }, Version = version, FileName = file };
        }

        [Fact]
        public void UpdatesAreAskedForOnlyForLicensedApplicationsWithTheInstalledPackage()
        {
            string code = "Test" + Guid.NewGuid().ToString("N");
            var server = new UpdateServer();
            var licences = new Licences();
            var client = new ApplicationUpdaterClient { ApplicationUpdaterService = server, LicenseRegistryService = licences };

            Assert.Equal(UpdateActions.NoAction, client.CheckForUpdates(code).Action);
            Assert.Empty(server.Asked);

            ManifestStore.SaveManifest(code, Package(code, "1.0", "setup.msi"));
            licences.Granted = new[] { new ApplicationLicense { ApplicationID = code, LicenseKey = "KEY" } };
            Assert.Equal(UpdateActions.DownloadAndInstall, client.CheckForUpdates(code).Action);
            Assert.Equal(new[] { "KEY/" + code }, server.Asked);
            Assert.Equal("1.0", server.InstalledSeen.Version);
        }

        [Fact]
        public void UpdateIsFetchedFromItsLocationIntoTheUpdaterFolderAndHandedToTheInstaller()
        {
            string code = "Test" + Guid.NewGuid().ToString("N");
            string source = Path.Combine(Path.GetTempPath(), code);
            Directory.CreateDirectory(Path.Combine(source, code, "2.0"));
            File.WriteAllText(Path.Combine(source, code, "2.0", "setup.msi"), "installer");
            var instruction = new UpdateInstruction { Action = UpdateActions.DownloadAndInstall, Location = new Uri(source), LatestPackage = Package(code, "2.0", "setup.msi") };
            var client = new ApplicationUpdaterClient();

            // No Windows Installer runs here, so the update stops at the installer with the image in place.
            var error = Assert.Throws<ApplicationUpdaterException>(() => client.ProcessUpdate(instruction));
            var processor = new MsiProcessor();
            processor.Init(instruction, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvlaLinUpdater"), WindowsInstaller.MsiUILevel.msiUILevelBasic);
            Assert.Equal("installer", File.ReadAllText(processor.ImagePath));
            Assert.EndsWith("/qb", processor.Arguments);
            Assert.Null(ManifestStore.GetCurrentManifest(code));
        }

        [Fact]
        public void UpdatePackageCannotBeWrittenOutsideTheUpdaterFolder()
        {
            string code = "Test" + Guid.NewGuid().ToString("N");
            var instruction = new UpdateInstruction { Action = UpdateActions.DownloadAndInstall, Location = new Uri(Path.GetTempPath()), LatestPackage = Package(code, "1.0", "../../" + code + ".msi") };

            var error = Assert.Throws<ApplicationUpdaterException>(() => new ApplicationUpdaterClient().ProcessUpdate(instruction));
            Assert.IsType<InvalidDataException>(error.InnerException);
        }

        [Fact]
        public void UncheckedTaskGoesBackInProgress()
        {
            var task = new FormattedTask(new Task { TaskStatus = (short)TaskStatusType.OnHold });
            task.Completed = true;
            Assert.Equal((short)TaskStatusType.Completed, task.TaskStatus);
            task.Completed = false;
            Assert.Equal((short)TaskStatusType.InProgress, task.TaskStatus);
        }

        [Fact]
        public void ATaskSearchThatHidesCompletedTasksKeepsEveryOtherStatusAndReloadRunsItAgain()
        {
            var asked = new System.Collections.Concurrent.BlockingCollection<TaskSearchCriteria>();
            var presenter = new LANBEREX.SmartClient.BusinessCore.Views.TaskListViewPresenter { WorkItem = new WorkItem() };
            presenter.View = Fake<LANBEREX.SmartClient.BusinessCore.Views.ITaskListView>.Of();
            presenter.BusinessCoreService = Fake<IBusinessCoreService>.Of((m, args) =>
            {
                if (m.Name == "FindEmployeesByCriteria")
                    return new LANBEREX.Infrastructure.Interface.PagedList<EmployeeSimpleAggregate>(new EmployeeSimpleAggregate[0], 0, 0, int.MaxValue);
                if (m.Name != "FindTasks")
                    return null;
                asked.Add((TaskSearchCriteria)args[0]);
                return new LANBEREX.Infrastructure.Interface.PagedList<TaskSimpleAggregate>(new TaskSimpleAggregate[0], 0, 0, 200);
            });
            var from = new DateTime(2026, 3, 2);

            presenter.LoadByCriteria(new FormattedTaskSearchCriteria { MinDateTime = from, MaxDateTime = from.AddDays(7), EmployeeID = 5, ShowCompleted = false });
            TaskSearchCriteria searched, reloaded;
            Assert.True(asked.TryTake(out searched, 10000));
            Assert.Equal("InProgress, Awaiting, OnHold", string.Join(", ", searched.TaskStatusTypes.Distinct().OrderBy(t => t)));
            presenter.Reload();
            Assert.True(asked.TryTake(out reloaded, 10000));

            Assert.Equal(from, reloaded.MinDateTime);
            Assert.Equal(from.AddDays(7), reloaded.MaxDateTime);
            Assert.Equal(new[] { 5L }, reloaded.EmployeeIDs);
            Assert.Equal(searched.TaskStatusTypes, reloaded.TaskStatusTypes);
        }

        [Fact]
        public void AMatterRoleAddedButNotYetFilledShowsNoInitials()
        {
            var matter = new FormattedMatter(new Matter { MatterID = 3, MatterNumber = "M-1" });
            foreach (long role in new[] { 13L, 15L, 16L })
                matter.GetMatterEmployee(role);
            Assert.Null(matter.ResponsiblePersonInitials);
            Assert.Null(matter.ActingPersonInitials);
            Assert.Null(matter.AssistingPersonInitials);
        }

        [Fact]
        public void AnAssociationTurnedAroundTakesANewOtherEntityOnItsOtherSide()
        {
            Entity ann = new Entity { EntityID = 1 }, bob = new Entity { EntityID = 2 }, cat = new Entity { EntityID = 3 };
            var association = new FormattedEntityAssociation(new EntityAssociation { Entity = ann, EntityID = 1, AssociatedWith = bob, AssociateEntityID = 2, AssociationTypeID = 5 }, 1);
            association.AssociationType = new DirectedAssociationType(5, true);
            association.OtherEntity = new FormattedEntity(cat);
            Assert.Same(cat, association.Entity);
            Assert.Same(ann, association.AssociatedWith);
        }

        [Fact]
        public void MatterIsWrittenAsDocumentXmlWithItsClientAndAssociates()
        {
            var person = new Entity { EntityID = 7, EntityTypeID = (short)EntityType.Individual, FirstName = "Ann", LastName = "Lee" };
            var matter = new Matter { MatterID = 3, MatterNumber = "M-1", Details = "Sale", Client = new Client { ClientID = 2, ClientNumber = "C-9", Entity = person } };
            matter.MatterAssociates.Add(new MatterAssociate { AssociationName = "Other Side", Entity = person });
            var text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                new FormattedMatter(matter).WriteXml(writer);
            }

            var xml = new XmlDocument();
            xml.LoadXml(text.ToString());
            Assert.Equal("M-1", xml.SelectSingleNode("/Matter/@MatterNumber").Value);
            Assert.NotNull(xml.SelectSingleNode("/Matter/Client/Entity[@LastName='Lee']"));
            Assert.NotNull(xml.SelectSingleNode("/Matter/Associates/OtherSide[@FirstName='Ann']"));
        }

        [Fact]
        public void CollatedPdfsAreMailedOnceAndALaterRunThatDoesNotCollateSendsThemNoMore()
        {
            int sent = 0;
            var distributor = new LANBEREX.SmartClient.BusinessCore.Services.EmailPdfDistributor
            {
                MessagingService = Fake<IMessagingService>.Of(m => { if (m.Name == "SendMail") sent++; return null; })
            };
            var collate = new LANBEREX.SmartClient.BusinessCore.Services.EmailPdfDistributorConfig
            {
                Recipient = LANBEREX.SmartClient.BusinessCore.Services.EmailPdfDistributorRecipient.SpecifiedPerson,
                RecipientAddresses = "ann@example.com",
                CollateItems = true
            };
            var item = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.GenericDistributableItem { Distributable = new DevExpress.XtraReports.UI.XtraReport() };
            item.DistributionArgs[LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle] = "Statement";

            distributor.Start(collate);
            Assert.True(distributor.DistributeItem(item, collate).Success);
            distributor.Complete();
            Assert.Equal(1, sent);

            distributor.Start(new LANBEREX.SmartClient.BusinessCore.Services.EmailPdfDistributorConfig());
            distributor.Complete();
            Assert.Equal(1, sent);
        }

        [Fact]
        public void MatterSummaryReadsTheAmountsUnderTheNamesTheServerSends()
        {
            var summary = new MatterAccountSummary
            {
                SummaryAmounts = new Dictionary<SummaryAmountType, Amount>
                {
                    { SummaryAmountType.TrustBalance, new Amount(120m) },
                    { SummaryAmountType.ControlledMoniesBalance, new Amount(30m) },
                    { SummaryAmountType.UnbilledDisbursementTotal, new Amount(45m) }
                }
            };

            var ui = new UIMatterAccountSummary(summary);
            Assert.Equal(120m, ui.TrustBalance);
            Assert.Equal(30m, ui.ControlledMoniesBalance);
            Assert.Null(ui.OfficeBalance);
        }

        [Fact]
        public void AMatterWithNoProtectedTrustShowsAllItsTrustMoneyAsUnprotected()
        {
            var summary = new MatterAccountSummary { SummaryAmounts = new Dictionary<SummaryAmountType, Amount> { { SummaryAmountType.TrustBalance, new Amount(-1000m) } } };

            Assert.Equal(-1000m, new UIMatterAccountSummary(summary).UnprotectedTrustBalance);
        }
    }
}
