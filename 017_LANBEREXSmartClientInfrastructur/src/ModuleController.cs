/*
 * Startup module for a CAB smart client, built on DevExpress bars and Spring. Run registers
 * services in the root work item, then authenticates; any exception from authentication ends the
 * process. Unless the instance runs as the scheduler service, Run then adds ribbon and menu items
 * and wires their clicks to commands. Last, it loads remote module assemblies and builds the
 * current principal's entitlements. Most command handlers and event subscriptions forward to
 * ActionCatalogService by action name. The contrib field, filled by ExtendMenu, is shared with
 * OnWorkOffline, which reads the offline check item from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using Common.Logging;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Spring.Context;
using Spring.Context.Support;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.Infrastructure.Library.WCF;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.Infrastructure.Security.Permissions;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.SmartClient.Infrastructure.Module.Properties;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure;

namespace LANBEREX.SmartClient.Infrastructure.Module
{
    /// <summary>
    /// Module controller whose Run is the entry point. PermissionRegistry is injected before Run
    /// executes, and Run depends on it.
    /// </summary>
    public class ModuleController : Infrastructure.Library.ModuleController
    {
        /// <summary>
        /// Shared logger. In this class it only records failures to load remote module assemblies.
        /// </summary>
        private static ILog Log = LogManager.GetLogger(typeof (ModuleController)); 
        
        /// <summary>
        /// Set only by ExtendMenu, so it stays null when Run skips the UI steps for the scheduler
        /// service. It holds the bar items whose clicks invoke this controller's commands.
        /// </summary>
        private RibbonContributions contrib;
        

        /// <summary>
        /// The order matters. Services and the all-permission entry are registered before
        /// authentication, the menu is built after the user is authenticated, and entitlements are
        /// computed last.
        /// </summary>
        public override void Run()
        {
            // AddServices also registers the AllPermission entry in PermissionRegistry, which the
            // ConstructPermissions call at the end of Run later works with.
            AddServices();

            //try to log in automatically
            var authenticationService = WorkItem.Services.Get<ISmartClientAuthenticationService>();
            try
            {
                // Any exception from authentication terminates the process with exit code 0. The
                // exception is neither logged nor rethrown.
                authenticationService.Authenticate();
            }
            catch
            {
                Environment.Exit(0);
            }

            // A scheduler-service instance skips every menu, toolbar and view step.
            if (!IsSchedulerService)
            {
                ExtendMenu();
                ExtendToolStrip(); 
                AddViews();
            }

            try
            {
                // A failure here is logged and swallowed, so the client still starts with only its
                // local modules.
                WorkItem.Services.Get<IAssemblyResolutionService>().LoadAssemblies();
            }
            catch (Exception e)
            {
                Log.Error("Cannot load remote modules.", e);
            }

            // The identity's permission list is turned into permission objects by the registry and
            // stored as the current principal's entitlements.
            var identity = BDIdentity.GetCurrent();
            var permissions = PermissionRegistry.ConstructPermissions(identity.Permissions);
            BDPrincipal.GetCurrent().Entitlements = permissions;
        }

        private void AddServices()
        {
            // Captures the calling thread's synchronization context for the decorator registry.
            // The value is null if that thread has none.
            DecoratorRegistry.Instance.SyncContext = SynchronizationContext.Current;
            // The registry is a singleton, so the root work item shares the same instance that
            // other code reaches through DecoratorRegistry.Instance.
            WorkItem.RootWorkItem.Services.Add(DecoratorRegistry.Instance);

            //add a global cache
            WorkItem.RootWorkItem.Services.Add<ILookUpCacheService>(LookUpCacheService.Instance);

            var context = (IConfigurableApplicationContext)ContextRegistry.GetContext();

            //register cab service interfaces
            SpringServiceUtils.RegisterService<IReportService>(new Uri("2.1.1/report",UriKind.Relative), WorkItem.RootWorkItem);
            // Each contract is registered against a relative service address. RegisterService is
            // given the root work item so every child work item can resolve the proxy.
            SpringServiceUtils.RegisterService<IProfileService>(new Uri("3.2.9/profile",UriKind.Relative), WorkItem.RootWorkItem); 
            // Only the authentication proxy gets an explicit binding from
            // ServiceUtils.GetAuthenticationBinding. The other calls pass no binding.
            SpringServiceUtils.RegisterService<LANBEREX.WebService.ServiceContracts.Infrastructure.IAuthenticationService>(new Uri("3.2.9/authentication",UriKind.Relative), WorkItem.RootWorkItem, ServiceUtils.GetAuthenticationBinding());
            SpringServiceUtils.RegisterService<IBusinessCoreService>(new Uri("3.2.9/business-core",UriKind.Relative), WorkItem.RootWorkItem);
            SpringServiceUtils.RegisterService<IStorageService>(new Uri("3.2.9/storage",UriKind.Relative), WorkItem.RootWorkItem);
            SpringServiceUtils.RegisterService<IMessagingService>(new Uri("5.3/messaging",UriKind.Relative), WorkItem.RootWorkItem);
 
            //add modifiable services
            var wi = WorkItem.RootWorkItem;
            // AddOnDemand registers the type but delays building the service until it is first
            // requested.
            wi.Services.AddOnDemand<XtraReportRegistryService, IReportRegistryService>();
            wi.Services.AddOnDemand<XtraReportPrintingService, IPrintingService>();
            wi.Services.AddOnDemand<AddinContextService, IAddinContextService>();
           

            // An IDistributionService that is already registered is kept. Otherwise one is built
            // at once with AddNew, because RegisterDistributors fetches it later in this method.
            if (!wi.Services.Contains(typeof (IDistributionService)))
            {
                wi.Services.AddNew<DistributionService, IDistributionService>();
            }
            wi.Services.AddOnDemand<FormatProviderRegistry, IFormatProviderRegistry>();
            wi.Services.AddOnDemand<SmartClientService, ISmartClientService>();
           
            // Any earlier message box service is removed first, so the on-demand
            // DetailedMessageBoxService becomes the one that is resolved.
            if (wi.Services.Contains<IMessageBoxService>())
            {
                wi.Services.Remove<IMessageBoxService>();
            }

            wi.Services.AddOnDemand<DetailedMessageBoxService, IMessageBoxService>();

            // AddNew builds the instance through the work item's builder, so attributes on it are
            // processed.
            WorkItem.Items.AddNew<ModuleActions>();


            // --------------------------------------------------------------------------
            // Register Entity Translators
            var entityTranslator = WorkItem.Services.Get<IEntityTranslatorService>();
            // Registered with the work item's translator service so entity conversions for these
            // types can be found through that service.
            entityTranslator.RegisterEntityTranslator(new SecurityEntityTranslator());
            entityTranslator.RegisterEntityTranslator(new ResourceACLTranslator());
            entityTranslator.RegisterEntityTranslator(new UserTranslator());
            entityTranslator.RegisterEntityTranslator(new EntityTranslator());
            entityTranslator.RegisterEntityTranslator(new EmployeeTranslator());
            entityTranslator.RegisterEntityTranslator(new EmployeeMatterTranslator());
            entityTranslator.RegisterEntityTranslator(new EntityAssociationTranslator());


            // Registers the two adapter factories in the catalog, which extension sites such as
            // the management ribbon page draw on.
            IUIElementAdapterFactoryCatalog catalog = WorkItem.Services.Get<IUIElementAdapterFactoryCatalog>();
            catalog.RegisterFactory(new XtraNavBarUIAdapterFactory());
            catalog.RegisterFactory(new XtraRibbonBarUIAdapterFactory());
            // This must stay after the IDistributionService registration above, or the Get inside
            // RegisterDistributors has nothing to return.
            RegisterDistributors();

            // register the all permission action
            PermissionRegistry.RegisterPermission(new UIPermissionInfo(
                                                  "P:Infrastructure.Security.AllPermission",
                                                  EnumUtils.GetDisplayName<PermissionNames>("P:Infrastructure.Security.AllPermission"),
                                                  typeof(BDPrincipalPermission)));
        }

        /// <summary>
        /// Creates the ribbon contributions and attaches their items to named extension sites.
        /// Management items are only added when ManageSecurityPermission is granted, and that check
        /// runs after authentication.
        /// </summary>
        private void ExtendMenu()
        {
            // AddNew builds the contributions through the work item and stores them in contrib for
            // later handlers.
            contrib = WorkItem.Items.AddNew<RibbonContributions>();

            // Application menu items
            foreach (var linkItem in contrib.applicationMenu.ItemLinks.OfType<BarItemLink>().ToArray())
            {
                // Iterating over a snapshot from ToArray keeps the loop independent of any change
                // these adds make to the application menu's link collection.
                WorkItem.UIExtensionSites["ApplicationMenu"].Add(linkItem.Item);
            }
            // Clicking the options button fires this command, which OpenOptionsView handles.
            WorkItem.Commands["command://LANBEREX.SmartClient.Infrastructure.OnOpenSettingsView"].AddInvoker(contrib.optionsBarButtonItem, "ItemClick");
            

            // add help button
            WorkItem.UIExtensionSites["HeaderToolbar"].Add(contrib.helpBarButtonItem);
            // The help button is placed in the header toolbar but hidden. Its command is still
            // wired below.
            contrib.helpBarButtonItem.Visibility = BarItemVisibility.Never;
            WorkItem.Commands["Infrastructure.OnHelp"].AddInvoker(contrib.helpBarButtonItem, "ItemClick");

            // Work Offline
            WorkItem.Commands["command://LANBEREX.SmartClient.Infrastructure/OnWorkOffline"].AddInvoker(contrib.workOfflineBarButtonItem, "ItemClick");

            // Logout
            WorkItem.Commands["command://LANBEREX.SmartClient.Infrastructure/OnLogOut"].AddInvoker(contrib.logoutBarButton, "ItemClick");

            // Edit my account
            WorkItem.UIExtensionSites["ConnectionStatusMenu"].Add(contrib.editMyAccountBarButton);
            WorkItem.Commands["command://LANBEREX.SmartClient.Infrastructure/OnEditMyAccount"].AddInvoker(contrib.editMyAccountBarButton, "ItemClick");

            // Users without ManageSecurityPermission get no management page, no security group and
            // no role or entity commands.
            if (new ManageSecurityPermission().IsGranted())
            {
                // Adds the management ribbon page to the root work item and registers it under the
                // ManagementRibbonGroups site name.
                RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", contrib.managementRibbonPage);

                // Registers the security page group as a named site so other modules can add items
                // to it.
                WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("Management[Page].Security[PageGroup]", contrib.securityRibbonPageGroup);

                // Manage Roles
                WorkItem.Commands["Infrastructure.ManageRolesView"].AddInvoker(
                    contrib.manageRolesBarButtonItem, "ItemClick");
                // Manage Security Entities
                WorkItem.Commands["Infrastructure.ManageSecurityEntitiesView"].AddInvoker(
                    contrib.securityEntitiesBarButton, "ItemClick");
            }
        }
        
        /// <summary>
        /// Empty hook, called from Run for non-scheduler instances.
        /// </summary>
        private void ExtendToolStrip()
        {
            
        }

        /// <summary>
        /// Empty hook, called from Run after ExtendToolStrip.
        /// </summary>
        private void AddViews()
        {
            
        }

        /// <summary>
        /// Injected by the CAB builder as a service dependency. It is used both to register
        /// AllPermission and to build the entitlements.
        /// </summary>
        [ServiceDependency]
        public IPermissionsRegistryService PermissionRegistry { get; set; }

        /// <summary>
        /// Registers the printer and PDF-save distributors by type with the distribution service.
        /// </summary>
        private void RegisterDistributors()
        {
            IDistributionService distributionService = WorkItem.Services.Get<IDistributionService>();
            distributionService.RegisterDistributor<PrinterDistributor>();
            distributionService.RegisterDistributor<SavePdfDistributor>();
        }


        // Event Handlers
        [EventSubscription("ApplicationClosed")]
        public void OnApplicationClosed(object sender, EventArgs e)
        {
            // When the application closes, the logout action runs with FailSilently set on its
            // target. OnLogout leaves that flag unset.
            ActionCatalogService.Execute("O:Infrastructure.Logout", WorkItem, this, new LogoutTarget {FailSilently = true});
        }

        [CommandHandler("command://LANBEREX.SmartClient.Infrastructure.OnOpenSettingsView")]
        public void OpenOptionsView(object sender, EventArgs e)
        {
            // The options action takes no target, so null is passed.
            ActionCatalogService.Execute("OpenOptionsView", WorkItem, this, null);
        }

        

        [CommandHandler("Infrastructure.OnHelp")]
        public void OnHelp(object sender, EventArgs e)
        {
            // Opens the configured help address through the operating system's default handler.
            System.Diagnostics.Process.Start(Settings.Default.HelpBaseURL);
        }

        /// <summary>
        /// UserInterface threading makes the handler run on the UI thread, because it creates smart
        /// part views.
        /// </summary>
        [EventSubscription("E:Infrastructure.Interface.SettingsViewOpened", ThreadOption.UserInterface)]
        public void OnOpenSettingsView(object sender, SettingsViewOpenedEventArgs args)
        {
            WorkItem wi = args.WorkItem;
            // The General node is added with OrderIndex 1000, and the two child pages are added
            // after it.
            SettingsViewItem settingsViewItem = new SettingsViewItem
                                                {
                                                    Name = "General",
                                                    Glyph = IconResources.Preferences_32,
                                                    OrderIndex = 1000,
                                                };

            args.SettingsViewItems.Add(settingsViewItem);
            // The smart parts are created in the event's work item, not in this controller's work
            // item, so they belong to the settings view.
            settingsViewItem.ChildItems.Add(new SettingsViewItem()
                                            {
                                                Name = "Language Settings",
                                                SmartPart = wi.SmartParts.AddNew<InfrastructureConfigView>()
                                            });
            settingsViewItem.ChildItems.Add(new SettingsViewItem()
                                            {
                                                Name = "My Preferences",
                                                SmartPart = wi.SmartParts.AddNew<MyPreferencesConfigView>()
                                            });
        }

        [CommandHandler("command://LANBEREX.SmartClient.Infrastructure/OnWorkOffline")]
        public void OnWorkOffline(object sender, EventArgs e)
        {
            // Passes the check item's current Checked state as the offline flag. When it is
            // checked, offline mode is switched on.
            BarCheckItem bi = this.contrib.workOfflineBarButtonItem;
            this.WorkItem.Services.Get<IClientConnectionService>().SetOfflineMode(bi.Checked);
        }

        [CommandHandler("command://LANBEREX.SmartClient.Infrastructure/OnEditMyAccount")]
        public void OnEditMyAccount(object sender, EventArgs e)
        {
            // The target is the signed-in user, with SelfManage set to true.
            EditSecurityEntityTarget es = new EditSecurityEntityTarget { Entity = BDIdentity.GetCurrent().User, SelfManage = true };
            ActionCatalogService.Execute("O:Infrastructure.EditSecurityEntity", WorkItem, this, es);
        }

        [CommandHandler("command://LANBEREX.SmartClient.Infrastructure/OnLogOut")]
        public void OnLogout(object sender, EventArgs e)
        {
            // The logout target is left at its defaults here, unlike the silent logout when the
            // application closes.
            ActionCatalogService.Execute("O:Infrastructure.Logout", WorkItem, this, new LogoutTarget());
        }

        [CommandHandler("Infrastructure.ManageRolesView")]
        public void OnManageRoles(object sender, EventArgs e)
        {
            // The role management action is started with a null target.
            ActionCatalogService.Execute("O:Infrastructure.ManageRoles", WorkItem, this, null);
        }

        [CommandHandler("Infrastructure.ManageSecurityEntitiesView")]
        public void OnManageSecurityEntities(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Infrastructure.ManageSecurityEntities", WorkItem, this, null);
        }
       
    }
}
