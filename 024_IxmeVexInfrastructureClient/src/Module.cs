/*
 * Wires the infrastructure module into the shell. When loaded, Module registers the dashboard
 * permission, then creates a ModuleController in a child work item and runs it. The controller
 * registers entity translators, remote services, the notification client and the dashboard
 * registry. Outside scheduler-service mode it also adds ribbon buttons, the docked to-do view and
 * the layout dashboard. Ribbon clicks fire CAB commands whose handlers forward to the action
 * catalog, which reaches the ModuleActions methods that open the scheduled-jobs and dashboard
 * windows. AddServices must run before the other setup steps, because those steps fetch services
 * it registers.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library;
using IxmeVex.Infrastructure.Client.Dashboard;
using IxmeVex.Infrastructure.Client.Interface;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Services;
using IxmeVex.Infrastructure.Client.Services;
using IxmeVex.Infrastructure.Client.Controllers;
using IxmeVex.Infrastructure.Client.Views;
using IxmeVex.Infrastructure.Interface;
using IxmeVex.Infrastructure.Interface.Constants;
using IxmeVex.Infrastructure.Interface.DataTypes;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Library;
using IxmeVex.Infrastructure.Library.EntityTranslators;
using IxmeVex.Infrastructure.Service.Services;
using IxmeVex.Infrastructure.Interface.Security;
using IxmeVex.Infrastructure.Client.Properties;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
#endregion

namespace IxmeVex.Infrastructure.Client
{
    #region Module
    public class Module : ModuleInit
    {
        /// <summary>
        /// Root work item injected by the framework; both the controller's child work item and the
        /// permission registration hang off it.
        /// </summary>
        private WorkItem _rootWorkItem;

        /// <summary>
        /// This constructor will be invoked by the CAB framework when the module is loaded
        /// </summary>
        /// <param name="rootWorkItem">the root work item</param>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this._rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();

            // The controller is created inside a ControlledWorkItem, so it gets its own child work
            // item under the root and reaches the root through RootWorkItem.
            var infrastructureController = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller;
            
            // Run performs all service, menu and view setup for the module.
            infrastructureController.Run();
        }

        public override void AddServices()
        {
            base.AddServices();

            RegisterPermissions();
        }

        /// <summary>
        /// Register module permissions
        /// </summary>
        private void RegisterPermissions()
        {
            // Registers the Dashboard permission with a display name and description read from the
            // enum through EnumUtils, and names DashboardPermissionConfigView as the editor for
            // it; the view edits the DashboardPermission type given here.
            _rootWorkItem.Services.Get<IPermissionsRegistryService>().RegisterPermission(
                new UIPermissionInfo(PermissionNames.Dashboard, EnumUtils.GetDisplayName<PermissionNames>(PermissionNames.Dashboard),
                    EnumUtils.GetDescription<PermissionNames>(PermissionNames.Dashboard), typeof(DashboardPermission))
                {
                    ConfigView = typeof(DashboardPermissionConfigView)
                });

        }
    }
    #endregion

    #region ModuleActions
    /// <summary>
    /// Holds the methods behind the two action names. The controller adds an instance to its work
    /// item's Items in AddServices, which is when WorkItem is injected and the action catalog can
    /// reach these methods.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class ModuleActions
    {
        #region Dependency Injection

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        #endregion
        #region Actions

        [Action("O:Infrastructure.ManageScheduledJobs")]
        public void ManageScheduledJobs(object sender, object target)
        {
            // Each call makes a new child work item for the view, so repeated calls open separate
            // windows rather than reusing one.
            var scheduledJobWorkitem = WorkItem.WorkItems.AddNew<WorkItem>();
            var scheduledJobsView = scheduledJobWorkitem.SmartParts.AddNew<ScheduledJobsView>();
            // GetHicon creates an icon handle from the 16-pixel bitmap; the Icon wrapping it is
            // disposed once Show returns.
            var icon = Icon.FromHandle(Resources.Schedule_16.GetHicon());

            // Shown as a modal 300 by 500 window in the main workspace.
            scheduledJobWorkitem.Workspaces[WorkspaceNames.MainWorkspace].Show(scheduledJobsView, new WindowSmartPartInfo() { Title = "Scheduled Jobs", Modal = true, Width = 300, Height = 500, Icon = icon });
            icon.Dispose();

            // Disposing the child work item together with its view releases everything that was
            // added to it.
            scheduledJobsView.Disposed += (sender1, e1) =>
            {
                scheduledJobWorkitem.Dispose();
            };
        }


        [Action("O:Infrastructure.ShowDashboard")]
        public void ShowDashboard(object sender, object target)
        {
            WorkItem dashboardWi;

            // Only one dashboard work item is kept, under the id "DashboardWorkItem". If it is
            // absent, a new one is created and its view shown; otherwise the existing one is
            // brought forward with Activate and no second window opens.
            if (!WorkItem.Items.Contains("DashboardWorkItem"))
            {
                var mainWorkspace = WorkItem.Workspaces[WorkspaceNames.MainWorkspace];

                dashboardWi = WorkItem.WorkItems.AddNew<WorkItem>("DashboardWorkItem");
                var layoutView = dashboardWi.SmartParts.AddNew<DashboardView>();
                var icon = Icon.FromHandle(Resources.Dashboard_16.GetHicon());

                mainWorkspace.Show(layoutView, new WindowSmartPartInfo
                {
                    Title = "Dashboard",
                    Modal = true,
                    Width = 300,
                    Height = 500,
                    Icon = icon
                });

                icon.Dispose();

                // Ties the dashboard work item's lifetime to its view.
                layoutView.Disposed += (s, e) => dashboardWi.Dispose();
            }
            else
            {
                dashboardWi = WorkItem.WorkItems["DashboardWorkItem"];
                dashboardWi.Activate();
            }
        }


        #endregion
    }
    #endregion

    #region ModuleController
    /// <summary>
    /// This class controls the operations of this module, including adding services and UIs etc.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class ModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController
    {
        #region Private fields

        /// <summary>
        /// Cache behind the Config property; null until the first read.
        /// </summary>
        private InfrastructureConfig config;
        #endregion

        #region Constructor

        public ModuleController()
        {
        }

        #endregion

        public override void Run()
        {
            // Runs first because ExtendMenu reads IDashboardService, RegisterDashboards reads
            // IDashboardRegistry, and the ShowDashboard command below needs ModuleActions, all of
            // which are added here.
            AddServices();

            // In scheduler-service mode no ribbon items, docked view or dashboards are set up;
            // only the services from AddServices exist.
            if (!IsSchedulerService)
            {
                ExtendMenu();
                AddViews();
                RegisterDashboards();
            }

            // Reads the lazily loaded Config. This check sits outside the scheduler branch, so it
            // runs in either mode.
            if (Config.OpenDashboardOnLogIn == true)
            {
                // Executes the command as a ribbon click would, going through OnShowDashboard to
                // the action catalog and then to ModuleActions.ShowDashboard.
                WorkItem.Commands["Infrastructure.ShowDashboard"].Execute();
            }
        }

        #region Actions

        // Handles the ManageScheduledJobs command
        [CommandHandler("Infrastructure.ManageScheduledJobs")]
        public void OnManageScheduledJobs(object sender, EventArgs e)
        {
            (ActionCatalogService).Execute(
                ("O:Infrastructure.ManageScheduledJobs"), WorkItem, this, null);
        }

        // Handles the ShowDashboard command
        [CommandHandler("Infrastructure.ShowDashboard")]
        public void OnShowDashboard(object sender, EventArgs e)
        {
            (ActionCatalogService).Execute(
                ("O:Infrastructure.ShowDashboard"), WorkItem, this, null);
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Creating RibbonContributions runs its designer code, which builds the Home page, the
        /// Common group and both buttons that the steps below hand to the shell.
        /// </summary>
        private void ExtendMenu()
        {
            // Add RibbonContribution to this module		
            var ribbonContributions = WorkItem.Items.AddNew<RibbonContributions>();

            // Hands the home page to the shell's menu extension on the root work item under
            // "LawyerHomeGroups".
            ModuleController.RegisterAndExtendMenu(this.WorkItem.RootWorkItem, "LawyerHomeGroups", ribbonContributions.homeRibbonPage);

            // Registers the Common group as a UI extension site on the root work item. Items that
            // other code adds to "Home[Page].Common[PageGroup]" go into the group's item links and
            // the ribbon's item collection.
            this.WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("Home[Page].Common[PageGroup]", (new LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements.BarLinksCollectionUIAdapter(ribbonContributions.commonRibbonPageGroup.ItemLinks, ribbonContributions.ribbonControl.Items)));

            //Add Commands and Invokers.
            this.WorkItem.Commands["Infrastructure.ManageScheduledJobs"].AddInvoker(ribbonContributions.scheduledJobsBarButtonItem, "ItemClick");

            // The dashboard button is hidden when the dashboard service's config has Enabled
            // false, but its command invoker is still attached below.
            var dashboardConfig = WorkItem.RootWorkItem.Services.Get<IDashboardService>().GetConfig();

            ribbonContributions.dashboardBarButtonItem.Visibility = dashboardConfig.Enabled ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

            this.WorkItem.Commands["Infrastructure.ShowDashboard"].AddInvoker(ribbonContributions.dashboardBarButtonItem, "ItemClick");
        }
        /// <summary>
        /// Adding ModuleActions to Items makes its Action methods reachable. The three translators
        /// are registered with the injected translator service, and the services are registered on
        /// the root work item so the whole shell shares them.
        /// </summary>
        private void AddServices()
        {
            // Add local MenuActions
            WorkItem.Items.AddNew<ModuleActions>();

            //Register NotificationTranslator
            EntityTxService.RegisterEntityTranslator(WorkItem.Items.AddNew<NotificationTranslator>());
            //Register SubscriptionTranslator
            EntityTxService.RegisterEntityTranslator(WorkItem.Items.AddNew<SubscriptionTranslator>());
            //Register ScheduleJobTranslator
            EntityTxService.RegisterEntityTranslator(WorkItem.Items.AddNew<ScheduledJobTranslator>());

            // Register Service with base api.
            SpringServiceUtils.RegisterService<INotificationService>(new Uri("3.2/notification-service", UriKind.Relative), WorkItem.RootWorkItem);
            // The instance is kept because the scheduled-job notification type and the scheduler
            // start below are both registered on it.
            var notificationClientService = WorkItem.RootWorkItem.Services.AddNew<NotificationClientService, INotificationClientService>();

            // Register Service with base api.
            SpringServiceUtils.RegisterService<IJobSchedulerService>(new Uri("3.2/jobscheduler-service", UriKind.Relative), WorkItem.RootWorkItem);
            // Local UI service for job scheduling, registered right after the remote scheduler
            // service it sits beside.
            WorkItem.RootWorkItem.Services.AddNew<JobSchedulerUIService, IJobSchedulerUIService>();

            // Registers notifications of type name "ScheduledJobDue", whose UI controllers come
            // from ScheduledJobNotificationUIControllerFactory, shown as "Scheduled Job Due" with
            // the schedule icon.
            notificationClientService.RegisterType(new NotificationType<ScheduledJobNotificationUIControllerFactory>
            {
                DisplayName = "Scheduled Job Due",
                Icon = Resources.Schedule_16,
                TypeName = "ScheduledJobDue"
            });

            // If scheduler service mode, start it
            if (IsSchedulerService)
            {
                // Only in scheduler-service mode is the notification client started as the
                // scheduler system.
                notificationClientService.StartAsSchedulerSystem();
            }

            // Register dashboard service
            SpringServiceUtils.RegisterService<IDashboardService>(new Uri("3.2/dashboard-service", UriKind.Relative), WorkItem.RootWorkItem);
            // Registered here so that RegisterDashboards, called later from Run, can fetch it.
            WorkItem.RootWorkItem.Services.AddNew<DashboardRegistry, IDashboardRegistry>();
        }

        /// <summary>
        /// The to-do bar docks only on the right, has no close button, cannot fill the workspace,
        /// and its layout is persisted under "Infrastructure.NotificationListView".
        /// </summary>
        private void AddViews()
        {            
            var notificationView = WorkItem.SmartParts.AddNew<NotificationListView>();

            var info = new DockingSmartPartInfo
            {
                Title = "To-Do Bar",
                Width = 300,
                Glyph = Resources.Clipboard_16,
                ShowAutoHideButton = true,
                FloatOnDblClick = false,
                AllowDockBottom = false,
                AllowDockFill = false,
                AllowDockLeft = false,
                AllowDockRight = true,
                AllowDockTop = false,
                ShowCloseButton = false,
                PersistLayout = true,
                LayoutKey = "Infrastructure.NotificationListView",
            };

			// Shown immediately in the shell docking workspace.
			WorkItem.Workspaces[WorkspaceNames.ShellDockingWorkspace].Show(notificationView, info);

            // Not awaited, so AddViews returns at once and the activation happens about ten
            // seconds later.
            DelayShow(notificationView, info);
        }

        /// <summary>
        /// Because this method is async void, callers cannot await it or observe when the
        /// activation finishes.
        /// </summary>
        private async void DelayShow(NotificationListView notificationView, DockingSmartPartInfo info)
        {
            // Waits 10000 ms before activating the view.
            await System.Threading.Tasks.Task.Delay(10000);

			// Activates the to-do view that AddViews already showed in the shell docking
			// workspace.
			WorkItem.Workspaces[WorkspaceNames.ShellDockingWorkspace].Activate(notificationView);
        }

        private void RegisterDashboards()
        {
            // Registers a factory for LayoutDashboard keyed by its full type name, so the registry
            // can create new instances from it.
            WorkItem.Services.Get<IDashboardRegistry>().RegisterModule(() => new LayoutDashboard(), typeof(LayoutDashboard).FullName);

        }

        #endregion

        #region Dependency Injection

        /// <summary>
        /// Injected translator service that AddServices registers the three entity translators
        /// with.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTxService { get; set; }


        #endregion

        #region Properties
        /// <summary>
        /// Loads once. It tries the user-scope "Global" config first, falls back to system scope,
        /// and unpacks the result into InfrastructureConfig.
        /// </summary>
        private InfrastructureConfig Config
        {
            get
            {
                if (config == null)
                {
                    var configData = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global", null);

                    if (configData == null)
                        configData = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global", null);

                    // Any unpack failure is swallowed; config then stays null and the default
                    // below is used.
                    try
                    {
                        if (configData != null)
                            config = LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Unpack<InfrastructureConfig>(configData.ConfigData);
                    }
                    catch
                    {
                    }

                    // A default instance is used when no config was found or unpacking failed. It
                    // is cached as well, so a failed load is not retried.
                    if (config == null)
                        config = new InfrastructureConfig();
                }

                return config;
            }
        }

        #endregion
    }
    #endregion

    #region RibbonContributions
    /// <summary>
    /// This class provides some UIs that expected to be added to UI Shell. For example, MenuItem etc.
    /// </summary>
    public partial class RibbonContributions : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// InitializeComponent fills the public ribbon fields that ExtendMenu reads.
        /// </summary>
        public RibbonContributions()
        {
            InitializeComponent();
        }
    }
    #endregion
}
