/*
 * Sets up the business-core module when the composite UI framework calls Run. Run applies a
 * spreadsheet library license, registers entity translators and attaches an Employee to the
 * current identity. It then adds the module's services, format providers and report definitions,
 * and builds the ribbon commands and the docked practice explorer only when not running as the
 * scheduler service. An EventManager is started next and stopped when the WorkItem is disposed.
 * The command handlers forward ribbon clicks to the action catalog, and the event subscriptions
 * react to authentication, the settings window opening, task reminders and requests to show or
 * hide the explorer. Run, AddViews and the show/hide handler share the config, the ribbon
 * contributions, and the explorer view with its docking info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Serialization;

using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;


using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.BusinessCore.Library.EntityTranslators;

using LANBEREX.Infrastructure.Library.Security;
using SelbeRa.Client.BusinessCore.Reports;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;

using DevExpress.XtraEditors;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using LANBEREX.BusinessCore.Library;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.BusinessCore.Controllers;
using LANBEREX.SmartClient.BusinessCore.Formatters;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.SmartClient.Infrastructure.Library;
using SelbeRa.BusinessCore.Resources;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraScheduler.Commands;

namespace LANBEREX.SmartClient.BusinessCore {
    /// <summary>
    /// Module controller
    /// </summary>
    public class ModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController {
        /// <summary>
        /// Ribbon contributions of this module
        /// </summary>
        private RibbonContributions contrib;

        /// <summary>
        /// Firm Configuration object
        /// </summary>
        private BusinessCoreConfig config;
        /// <summary>
        /// Created near the end of Run and kept in a field so the WorkItem's Disposed handler can
        /// stop it.
        /// </summary>
        private EventManager eventManager;
        /// <summary>
        /// The practice explorer view
        /// </summary>
        private IPracticeExplorerView practiceExplorerView;

        /// <summary>
        /// The smart part information
        /// </summary>
        private DockingSmartPartInfo practiceExplorerSpInfo;

        #region Methods


        /// <summary>
        /// Run
        /// </summary>
        public override void Run() {         
            // Applies the Aspose.Cells license from bytes held in an embedded resource, read
            // through a memory stream, before any other setup step runs.
            Aspose.Cells.License lic = new Aspose.Cells.License();
            MemoryStream ms = new MemoryStream(LANBEREX.Infrastructure.Library.Properties.Resources.Aspose_Cells);
            lic.SetLicense(ms);

            // Translators must be registered before InitIdentity, because for non-system users it
            // calls EntityTranslatorService.Translate<Employee>, which relies on this
            // registration.
            this.RegisterEntityTranslators();

            // The cast assumes the thread's identity is a BDIdentity, and any other identity type
            // throws InvalidCastException here. InitIdentity also throws for an identity without a
            // UserID, which aborts the rest of Run.
            this.InitIdentity((BDIdentity) Thread.CurrentPrincipal.Identity);
            // AddServices puts IBusinessCoreClientService on the root WorkItem, and the title
            // update at the end of Run fetches it from there, so this call must come before that
            // lookup.
            AddServices();
            

            // The follwing code is only for clients.
            if (IsSchedulerService == false) {
                ExtendMenu();
                ExtendToolStrip();
                AddViews();
            }
            // AddNew builds the EventManager through the WorkItem and stores it in Items. Start is
            // called once, on both clients and the scheduler service.
            eventManager = this.WorkItem.Items.AddNew<EventManager>();
            eventManager.Start();

            // The closure reads the field when the event fires, and the null check keeps disposal
            // from throwing if the field was never set.
            WorkItem.Disposed += (a, c) => {
                if (eventManager != null) {
                    eventManager.Stop();
                }
            };

            // The config is requested again from the client service registered in AddServices. If
            // FirmEntity is null or its PreferredName is empty, no title event fires.
            var businessCoreConfig = WorkItem.RootWorkItem.Services.Get<IBusinessCoreClientService>().GetBusinessCoreConfig();
            if (businessCoreConfig.FirmEntity != null && !String.IsNullOrEmpty(businessCoreConfig.FirmEntity.PreferredName)) {
                // For a PreferredName of "Example Firm" the published title text is "[Example
                // Firm]". Global publication lets subscribers in any WorkItem receive it.
                WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ApplicationTitleUpdated"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<string>("[" + businessCoreConfig.FirmEntity.PreferredName + "]"), null, PublicationScope.Global);
            }
        }

        /// <summary>
        /// Initialize the identity
        /// </summary>
        /// <param name="identity"></param>
        private void InitIdentity(BDIdentity identity) {
            // An identity without a UserID counts as anonymous and is rejected with a fault built
            // from an AuthenticationFault. This check runs at startup and again on every
            // Authenticated event.
            if (!identity.UserID.HasValue) {
                throw FaultUtils.CreateFaultException(new AuthenticationFault("Cannot start the application as an anonymous user."));
            }

            Employee employee;
            // The system identity is recognised by name and gets a synthetic Employee (empty first
            // name, last name "System", UserID 0) instead of a service lookup.
            if (identity.Name == BDIdentity.SystemIdentity.Name) {
                employee = new Employee {
                    Entity = new LANBEREX.Infrastructure.Domain.Entity {
                        FirstName = "",
                        LastName = "System",
                        UserID = 0
                    }
                };
            } else {
                // Every other user is loaded from IBusinessCoreService by UserID and converted to
                // an Employee through the translator service.
                employee = this.EntityTranslatorService.Translate<Employee>(WorkItem.Services.Get<IBusinessCoreService>().GetEmployeeByUserID(identity.UserID.Value));
            }
            // The Employee is stored on the identity object that was passed in, so any code
            // holding that same identity instance sees it.
            identity.Employee = employee;

        }

        /// <summary>
        /// Injects services of this module
        /// </summary>
        protected virtual void AddServices() {
            // Both services go into the root WorkItem's service collection rather than this
            // module's, so other WorkItems under the root can resolve them.
            IBusinessCoreClientService businessCoreclientService = new BusinessCoreClientService();
            this.WorkItem.RootWorkItem.Services.Add(businessCoreclientService);

            IStorageClientService storageClientService = new StorageClientService();
            this.WorkItem.RootWorkItem.Services.Add(storageClientService);

            // Kept in the field for later use. The theme block below allows it to be null.
            this.config = businessCoreclientService.GetBusinessCoreConfig();

            // Any exception during theme setup, whether from the event topic or its subscribers,
            // is swallowed so that module startup continues.
            try {
                // Initialise the application theme colour and settings
                string backgroundColour = "Black";
                // Uses "Black" unless config, its VisualSettings and a non-empty BackColour are
                // all present, in which case BackColour wins.
                if (config != null && config.VisualSettings != null && !String.IsNullOrEmpty(config.VisualSettings.BackColour)) {
                    backgroundColour = config.VisualSettings.BackColour;
                }
                // Fired with this WorkItem passed as the publishing WorkItem and with Global
                // scope.
                this.WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/VisualStyleUpdated"].Fire(this, new VisualStyleEventArgs { ApplicationBackgroundColour = backgroundColour }, this.WorkItem, PublicationScope.Global);
            } catch {
                // If this fails we should still load the application normally
            }
            WorkItem.Items.AddNew<ModuleActions>();

            // Format providers, reports and the distributor are registered on every start,
            // including the scheduler service, because AddServices runs outside the
            // IsSchedulerService check in Run.
            RegisterFormatProviders();
            RegisterReportDefinitions();

            // Register entity controllers to be used by the document distribution service
            WorkItem.Services.Get<IDistributionService>().RegisterDistributor<EmailPdfDistributor>();
        }

        /// <summary>
        /// Extends the menu for Lawyer
        /// </summary>
        protected virtual void ExtendMenu() {
            // Check if this user is allowed to manage employees/clients/matters
            BDPrincipalPermission managementPermission = new ManagementPermission();
            // Permissions are evaluated once, while the menu is being built. A later change in
            // rights does not show or hide these groups.
            bool allowMgmtCommands = managementPermission.IsGranted();
            
            // Created as a smart part of this WorkItem. Its ribbon pages, groups and bar items are
            // the targets wired up below.
            contrib = WorkItem.SmartParts.AddNew<RibbonContributions>();
            contrib.employeeRibbonPageGroup.Visible = allowMgmtCommands; // Only show for staff

            
            // The inherited RegisterAndExtendMenu receives the root WorkItem, the site name
            // "ManagementRibbonGroups" and the management ribbon page.
            RegisterAndExtendMenu(this.WorkItem.RootWorkItem, "ManagementRibbonGroups", contrib.managementRibbonPage);

            // Each AddInvoker ties a bar item's ItemClick event to a named command. The name must
            // match a CommandHandler attribute in the Events region exactly for the click to reach
            // its handler.
            WorkItem.Commands["O:BusinessCore.EmployeeList"].AddInvoker(contrib.manageEmployeesBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.CreateNewEmployee"].AddInvoker(contrib.createEmployeeBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.CreateNewEntity"].AddInvoker(contrib.createEntityBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ManageSafeCustodies"].AddInvoker(contrib.manageSafeCustodiesButton, "ItemClick");

            // The safe custody group is shown only to users granted SafeCustodyPermission with its
            // default settings.
            bool isSafeCustodyManager = new SafeCustodyPermission().IsGranted();
            contrib.safeCustodiesPageGroup.Visible = isSafeCustodyManager;

            // Reports
            RegisterAndExtendMenu(this.WorkItem.RootWorkItem, "LawyerHomeGroups", contrib.homeRibbonPage);
            // The reports group is visible only when ReportPermission is granted. The browser
            // command itself is wired regardless.
            contrib.reportsRibbonPageGroup.Visible = new ReportPermission().IsGranted();

            this.WorkItem.Commands["O:BusinessCore.ReportBrowser"].AddInvoker(contrib.reportListBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ManageAppointments"].AddInvoker(contrib.manageAppointmentsBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ManageTasks"].AddInvoker(contrib.manageTasksBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ManageEntities"].AddInvoker(contrib.manageEntitiesBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.CreateNewClient"].AddInvoker(contrib.createClientBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ManageMatters"].AddInvoker(contrib.manageMattersBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ClientList"].AddInvoker(contrib.manageClientsBarButtonItem, "ItemClick");
            // This command name is spelled the same way as the CommandHandler attribute on
            // OnCreateNewMatter. Changing one without the other breaks the link.
            WorkItem.Commands["O:BusnessCore.CreateNewMatter"].AddInvoker(contrib.createMatterBarButtonItem, "ItemClick");
        }

        /// <summary>
        /// ToolStrip still exist in our framework so this method is not used in our extendtion.
        /// </summary>
        private void ExtendToolStrip() {
        }


        /// <summary>
        /// Adds the views of this module.
        /// </summary>
        protected virtual void AddViews() {
            // GetViewConfig is inherited and returns the saved Settings that are used to restore
            // the explorer's layout.
            Settings config = GetViewConfig<Settings>();
            // Any saved value other than Right, including the enum default in a fresh Settings,
            // becomes Left, because only left and right docking are allowed below.
            config.DockingStyle = config.DockingStyle == DockingStyle.Right ? DockingStyle.Right : DockingStyle.Left;
            // Likewise, only Visible is kept, and every other saved visibility becomes AutoHide.
            config.PracticeExplorerVisibility = config.PracticeExplorerVisibility == DockVisibility.Visible ? DockVisibility.Visible : DockVisibility.AutoHide;

            // On termination, the live docking style and visibility are copied from the smart part
            // info into config and saved. The handler reads practiceExplorerSpInfo, which is
            // assigned further down in this method.
            this.WorkItem.Terminating += (s1, e1) => {
                config.DockingStyle = practiceExplorerSpInfo.DockingStyle;
                config.PracticeExplorerVisibility = practiceExplorerSpInfo.Visiblity;
                SaveViewConfig(config);
            };

            // Kept in a field so the show/hide handler can reapply its smart part info later.
            practiceExplorerView = this.WorkItem.SmartParts.AddNew<PracticeExplorerView>();

            // Looks up the shell's docking workspace by its registered name.
            IWorkspace objectWorkspace = WorkItem.Workspaces["ShellDockingWorkspace"];

            // Width example: a saved width of 0, as in a fresh Settings, gives 230, while a saved
            // 300 stays 300. Floating, fill, top and bottom docking are disabled, which matches
            // the left/right normalisation above.
            practiceExplorerSpInfo = new DockingSmartPartInfo {
                Title = "Practice Explorer",
                Width = config.PracticeExplorerWidth != 0 ? config.PracticeExplorerWidth : 230, // Default width if none saved yet 
                Visiblity = config.PracticeExplorerVisibility,
                DockingStyle = config.DockingStyle,
                AllowFloating = false,
                AllowDockFill = false,
                AllowDockLeft = true,
                AllowDockRight = true,
                AllowDockBottom = false,
                AllowDockTop = false,
                ShowAutoHideButton = true,
                ShowCloseButton = false,
                PersistLayout = true,
                LayoutKey = "BusinessCore.PracticeExplorerView"
            };

            // For visiblity
            objectWorkspace.Show(practiceExplorerView, practiceExplorerSpInfo);
        }

        /// <summary>
        /// Registers entity translators that convert domain interface entities to business objects
        /// </summary>
        private void RegisterEntityTranslators()
        {
            // Register entity translators for client -> BO conversion
            IEntityTranslatorService service = this.WorkItem.Services.Get<IEntityTranslatorService>();
            // Each translator is added to the shared IEntityTranslatorService, which InitIdentity
            // then uses for its Translate<Employee> call.
            service.RegisterEntityTranslator(new ClientTranslator());
            service.RegisterEntityTranslator(new ClientLabelTranslator());
            service.RegisterEntityTranslator(new CountryStateTranslator());
            service.RegisterEntityTranslator(new EntityAssociationTranslator());
            service.RegisterEntityTranslator(new MatterTranslator());
            service.RegisterEntityTranslator(new MatterAssociateTranslator());
            service.RegisterEntityTranslator(new EmployeeClientTranslator());
            service.RegisterEntityTranslator(new MatterPropertyValueTranslator());
            service.RegisterEntityTranslator(new MatterLabelTranslator());
            service.RegisterEntityTranslator(new PropertyTranslator());
            service.RegisterEntityTranslator(new TaskTranslator());
            service.RegisterEntityTranslator(new EventTranslator());
            service.RegisterEntityTranslator(new DocumentPacketTranslator());
            service.RegisterEntityTranslator(new SafeCustodyTranslator());
        }

        /// <summary>
        /// Method to register reports, their display names, report display control.
        /// </summary>
        private void RegisterReportDefinitions()
        {

            // Letterhead report
            IReportRegistryService reportService = this.WorkItem.Services.Get<IReportRegistryService>();
            // The letterhead, footer and cover sheet reports are hidden from the report browser
            // but customisable. The first four use FirmAwareReportController.
            reportService.RegisterReport<LetterheadReport>(new ReportInfo("report://LANBEREX.SmartClient.BusinessCore/Letterhead") {
                DisplayName = "Letterhead",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(FirmAwareReportController)
            });
            // This key has no LANBEREX.SmartClient segment, unlike the other letterhead keys, and
            // callers must use it exactly as written.
            reportService.RegisterReport<SmallLetterheadReport>(new ReportInfo("report://BusinessCore/CompactLetterhead") {
                DisplayName = "Compact Letterhead",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(FirmAwareReportController)
            });
            reportService.RegisterReport<SmallFooterReport>(new ReportInfo("report://LANBEREX.SmartClient.BusinessCore/SmallFooter") {
                DisplayName = "Small Footer",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(FirmAwareReportController)
            });
            // The same SmallFooterReport class is registered a second time, under a separate key
            // and display name.
            reportService.RegisterReport<SmallFooterReport>(new ReportInfo("report://LANBEREX.SmartClient.BusinessCore/Footer") {
                DisplayName = "Footer",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(FirmAwareReportController)
            });
            // No Controller is set for this report, unlike the four registrations before it.
            reportService.RegisterReport<FileCoverSheetReport>(new ReportInfo("report://LANBEREX.SmartClient.BusinessCore/FileCoverSheet") {
                DisplayName = "File Cover Sheet",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            reportService.RegisterReport<TaskListReport>(new ReportInfo("BusinessCore/TaskListReport") { DisplayName = "Task List Report", ShowInReportBrowser = false });
            // Reports shown in the browser are grouped under the category "Clients & Matters", and
            // each names its own controller type.
            reportService.RegisterReport<SelbeRa.Client.BusinessCore.Reports.PaperDocumentListReport>(new ReportInfo("PaperDocumentListReport") { ShowInReportBrowser = true, DisplayName = "Safe Custody Register", Categories = new string[] { "Clients & Matters" }, Controller = typeof(SafeCustodyRegisterReportController), IsCustomisable = true });
            reportService.RegisterReport<TransitMoneyRegisterReport>(new ReportInfo("TransitMoneyListReport") { ShowInReportBrowser = true, DisplayName = "Transit Money Register", Categories = new string[] { "Clients & Matters" }, Controller = typeof(TransitMoneyRegisterReportController), IsCustomisable = true });
            reportService.RegisterReport<SafeCustodyCoversheetReport>(new ReportInfo("SafeCustodyCoversheetReport") { ShowInReportBrowser = false, DisplayName = "Safe Custody Coversheet", IsCustomisable = true });
            reportService.RegisterReport<MatterListReport>(new ReportInfo("report://SelbeRa/BusinessCore/MatterListReport") { ShowInReportBrowser = true, DisplayName = "Matter List Report", Categories = new string[] { "Clients & Matters" }, Controller = typeof(MatterListReportController), IsCustomisable = true });
            reportService.RegisterReport<MattersOpenedReport>(new ReportInfo("report://SelbeRa/BusinessCore/MattersOpenedReport") { ShowInReportBrowser = true, DisplayName = "Matters Opened Report", Categories = new string[] { "Clients & Matters" }, Controller = typeof(MattersOpenedReportController), IsCustomisable = true });
            reportService.RegisterReport<ClientListReport>(new ReportInfo("report://SelbeRa/BusinessCore/ClientListReport") { ShowInReportBrowser = true, DisplayName = "Client List Report", Categories = new string[] { "Clients & Matters" }, Controller = typeof(ClientListReportController) });
            reportService.RegisterReport<ClientMatterAuditReport>(new ReportInfo("ClientMatterAuditReport") { ShowInReportBrowser = true, DisplayName = "Clients & Matters Audit Report", Categories = new string[] { "Clients & Matters" }, Controller = typeof(ClientMatterAuditReportController) });

        }

        /// <summary>
        /// Method to register format providers
        /// </summary>
        private void RegisterFormatProviders()
        {
            // Maps each entity type to its formatter in the shared registry. The Entity domain
            // type is covered by registering FormattedEntity.
            IFormatProviderRegistry service = this.WorkItem.Services.Get<IFormatProviderRegistry>();
            service.RegisterFormatProvider(typeof(Matter), new MatterFormatter());
            service.RegisterFormatProvider(typeof(Employee), new EmployeeFormatter());
            service.RegisterFormatProvider(typeof(LANBEREX.Infrastructure.Domain.User), new UserFormatter());
            service.RegisterFormatProvider(typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity), new EntityFormatter());
        }

        private void ActivateMultitaskingView() {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the entity translator service.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            // Filled by ServiceDependency injection when the controller is built. InitIdentity
            // depends on it being set before Run.
            get;
            set;
        }

        /// <summary>
        /// Injected from the WorkItem's services in the same way as EntityTranslatorService.
        /// </summary>
        [ServiceDependency]
        public IPermissionsRegistryService PermissionRegistry { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Handles user authentication
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("E:Instructure.Interface.Authenticated")]
        public void OnAuthenticated(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<BDIdentity> e) {


            // Reruns the identity setup for the newly authenticated identity. An anonymous
            // identity throws here just as it does in Run.
            InitIdentity(e.Data);

        }

        /// <summary>
        /// Launches the report browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.ReportBrowser")]
        public void OnReportBrowser(object sender, EventArgs e) {
            // Each handler calls ActionCatalogService with this WorkItem as context and this
            // controller as caller. The last argument is an optional target object passed on to
            // the action.
            ActionCatalogService.Execute("O:BusinessCore.ReportBrowser", this.WorkItem, this, null);
        }


        /// <summary>
        /// Manages entities
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.ManageEntities")]
        public void OnManageEntities(object sender, EventArgs e) {
            // Here the command name and the action id are the same string.
            ActionCatalogService.Execute("O:BusinessCore.ManageEntities", this.WorkItem, this, null);
        }

        /// <summary>
        /// Creating an entity 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.CreateNewEntity")]
        public void OnCreateNewEntity(object sender, EventArgs e) {
            // The action id is "O:BusinessCore.CreateEntity", which differs from the command name,
            // so renaming either side needs both places checked.
            ActionCatalogService.Execute("O:BusinessCore.CreateEntity", this.WorkItem, this, null);
        }


        /// <summary>
        ///  Creating an new matter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusnessCore.CreateNewMatter")]
        public void OnCreateNewMatter(object sender, EventArgs e) {
            // The action id uses the "BusinessCore" spelling, while the CommandHandler attribute
            // above uses the command's own spelling.
            ActionCatalogService.Execute("O:BusinessCore.CreateNewMatter", this.WorkItem, this, null);
        }


        /// <summary>
        /// Manage Matters.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.ManageMatters")]
        public void OnMatterList(object sender, EventArgs e) {
            // The target sets AllowCreate to true for the matter list opened from the ribbon.
            ActionCatalogService.Execute("O:BusinessCore.ManageMatters", this.WorkItem, this, new ManageMattersActionTarget() { AllowCreate = true });
        }

        /// <summary>
        /// Creating a client 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.CreateNewClient")]
        public void OnCreateNewClient(object sender, EventArgs e) {
            // Here the command name and the action id are the same string.
            ActionCatalogService.Execute("O:BusinessCore.CreateNewClient", this.WorkItem, this, null);
        }

        /// <summary>
        /// Creating an employee 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.CreateNewEmployee")]
        public void OnCreateNewEmployee(object sender, EventArgs e) {
            // The action id is "O:BusinessCore.CreateEmployee", not the command name
            // "CreateNewEmployee".
            ActionCatalogService.Execute("O:BusinessCore.CreateEmployee", this.WorkItem, this, null);
        }

        /// <summary>
        /// Managing the client list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.ClientList")]
        public void OnClientList(object sender, EventArgs e) {

            // The command "ClientList" maps to the action "ManageClients".
            ActionCatalogService.Execute("O:BusinessCore.ManageClients", this.WorkItem, this, null);
        }

        /// <summary>
        /// Managing employees
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.EmployeeList")]
        public void OnEmployeeList(object sender, EventArgs e) {
            // The command "EmployeeList" maps to the action "ManageEmployees".
            ActionCatalogService.Execute("O:BusinessCore.ManageEmployees", this.WorkItem, this, null);
        }

        /// <summary>
        /// Managing tasks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.ManageTasks")]
        public void OnManageTasks(object sender, EventArgs e) {
            // The target limits the list to this week's tasks. This handler also runs from the
            // Open item on reminder alerts.
            ActionCatalogService.Execute("O:BusinessCore.ManageTasks", this.WorkItem, this, new ManageTasksActionTarget { ShowOnlyThisWeeksTasks = true });

        }

        /// <summary>
        /// Managing appointments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [CommandHandler("O:BusinessCore.ManageAppointments")]
        public void OnManageAppointments(object sender, EventArgs e) {
            // A new target with default values is passed on every call.
            ActionCatalogService.Execute("O:BusinessCore.ManageAppointments", this.WorkItem, this, new ManageAppointmentsActionTarget());

        }

        /// <summary>
        /// Forwards to the action of the same name with no target. The ribbon button for it is
        /// visible only to safe custody managers.
        /// </summary>
        [CommandHandler("O:BusinessCore.ManageSafeCustodies")]
        public void OnManageSafeCustodies(object sender, EventArgs e) {
            ActionCatalogService.Execute("O:BusinessCore.ManageSafeCustodies", this.WorkItem, this, null);
        }
       
        /// <summary>
        /// Forwards to the action of the same name with no target.
        /// </summary>
        [CommandHandler("O:BusinessCore.ManageSecurityTemplates")]
        public void OnManageSecurityTemplates(object sender, EventArgs e) {
            ActionCatalogService.Execute("O:BusinessCore.ManageSecurityTemplates", this.WorkItem, this, null);
        }

        /// <summary>
        /// Adding configuration screens to the setings window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("E:Infrastructure.Interface.SettingsViewOpened", ThreadOption.UserInterface)]
        public void OnOpenSettingsView(object sender, SettingsViewOpenedEventArgs args) {
            // Builds a child configuration WorkItem around the settings item list, adds it under
            // the settings window's WorkItem, and runs it before the safe custody entry is
            // considered.
            BusinessConfigWorkItem item = new BusinessConfigWorkItem(args.SettingsViewItems);
            args.WorkItem.WorkItems.Add(item);
            item.Run();

            // Setting CanManageConfig asks for the configuration-management right, which is a
            // stricter check than the plain SafeCustodyPermission used in ExtendMenu.
            var permission = new SafeCustodyPermission();
            permission.CanManageConfig = true;
            if (permission.IsGranted()) {
                string parentName = "Business";
                // Reuses a "Business" node if an earlier contributor added one, and otherwise
                // creates it with the firm details icon.
                var parent = args.SettingsViewItems.Where(sv => sv.Name == parentName).FirstOrDefault();
                if (parent == null) {
                    parent = new SettingsViewItem { Name = parentName, Glyph = IconResources.FirmDetails_32 };
                    args.SettingsViewItems.Add(parent);
                }
                string safeCustodyName = "Safe Custody";

                // If ChildItems is null nothing is added and nothing throws. Otherwise the Count
                // check adds the "Safe Custody" entry only when none with that name exists yet.
                if (parent.ChildItems != null && parent.ChildItems.Count(ci => ci.Name == safeCustodyName) == 0) {
                    parent.ChildItems.Add(new SettingsViewItem {
                        Name = safeCustodyName,
                        SmartPart = args.WorkItem.SmartParts.AddNew<SafeCustodyConfigView>(),
                        Glyph = IconResources.SafeCustody_32,
                    });
                }
            }
        }

        /// <summary>
        /// Handles displaying reminder alert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("event://BusinessCore/TaskReminderDue", ThreadOption.UserInterface)]
        public void OnTaskReminderDue(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.Infrastructure.Domain.Event> e) {
            // Validate event argument
            ReminderEvent reminder = e.Data as ReminderEvent;
            // Events that are not ReminderEvents, or reminders without a Task, are ignored
            // silently, and no alert is raised.
            if (reminder == null || reminder.Task == null) {
                return;
            }

            // Create a popup menu which allows the user to open the task
            PopupMenu popupMenu = new PopupMenu();

            // Open task menu item
            BarButtonItem openItem = new BarButtonItem();
            // The popup menu holds a single item, labelled "Open".
            openItem.Caption = "Open";
            // Clicking Open calls OnManageTasks, so it opens the task list with
            // ShowOnlyThisWeeksTasks set. The reminder's own task is not passed along.
            openItem.ItemClick += (s1, e1) => OnManageTasks(s1, e1);
            popupMenu.AddItem(openItem);

            // Fire the alert issued event
            string message = String.Format("{0}\r\n{1}", reminder.Task.Title, reminder.Task.Description);
            // With Title "Call back" and Description "Re filing", the alert text is "Call
            // back\r\nRe filing", shown with the tasks icon and the popup menu.
            WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/AlertIssued"].Fire(this, new AlertIssuedEventArgs {
                Caption = "Task Reminder",
                Text = message,
                Image = IconResources.Tasks_32,
                PopupMenu = popupMenu
            }, null, PublicationScope.Global);
        }

        /// <summary>
        /// Handles show/hide events of the practice explorer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("ShowHidePracticeExplorerRequested", ThreadOption.UserInterface)]
        public void OnPracticeExplorerShowHideRequested(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<bool> e) {
            // If this is null we are running as client and the view isn't initialized
            if (practiceExplorerSpInfo == null) {
                // Returns early on the scheduler service, where AddViews never ran and the smart
                // part info is null.
                return;
            }

            // True maps to Visible and false to AutoHide, so the explorer is never fully closed.
            // The Terminating handler in AddViews later saves this value.
            practiceExplorerSpInfo.Visiblity = e.Data ? DockVisibility.Visible : DockVisibility.AutoHide;

            // Reapplies the changed info to the existing view in the same workspace used in
            // AddViews.
            WorkItem.Workspaces["ShellDockingWorkspace"].ApplySmartPartInfo(
                practiceExplorerView, practiceExplorerSpInfo);
        }

        #endregion

        /// <summary>
        /// Persisted through the inherited SaveViewConfig and restored by GetViewConfig. Only
        /// members marked DataMember are serialized.
        /// </summary>
        [DataContract]
        private class Settings : BaseConfig {
            /// <summary>
            /// Gets or sets Docking.
            /// </summary>
            /// <value>
            /// The Docking.
            /// </value>
            [DataMember()]
            public DockingStyle DockingStyle {
                // Normalised to Left or Right when loaded in AddViews.
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the Practice Explorer Width.
            /// </summary>
            /// <value>
            /// The Practice Explorer Width.
            /// </value>
            [DataMember()]
            public int PracticeExplorerWidth {
                // Zero means no width has been saved yet, and AddViews then falls back to 230.
                get;
                set;
            }

            [DataMember()]
            public DockVisibility PracticeExplorerVisibility {
                // Normalised to Visible or AutoHide when loaded in AddViews.
                get;
                set;
            }
        }
    }
}
