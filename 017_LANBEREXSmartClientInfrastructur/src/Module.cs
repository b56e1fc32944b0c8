/*
 * Sets up the smart client infrastructure on the root work item. The constructor licenses
 * Aspose.Pdf from an embedded resource. AddServices registers remote service proxies, local
 * services, optional Spring-defined advice objects and two permissions, then creates the
 * controlled work item last. Load runs that work item's controller, so it depends on AddServices
 * having run first.
 */
using System;
using System.IO;
using System.Threading;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.EntLib;
using LANBEREX.Infrastructure.Library.Properties;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.Infrastructure.Library.WCF;
using LANBEREX.Infrastructure.Security.Permissions;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Aspects;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Spring.Context;
using Spring.Context.Support;

namespace LANBEREX.SmartClient.Infrastructure.Module
{
    public class Module : ModuleInit
    {
        /// <summary>
        /// The injected root work item is kept so AddServices can register everything on it.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;

            // The license is read from resource bytes when the module is constructed, so it is set
            // before any PDF is built later in the session.
            Aspose.Pdf.License license = new Aspose.Pdf.License();
            license.SetLicense(new MemoryStream(Resources.Aspose_Pdf));

        }

        /// <summary>
        /// Injected by the container; AddServices uses it to register permissions, so it has to be
        /// set before AddServices runs.
        /// </summary>
        [ServiceDependency]
        public IPermissionsRegistryService PermissionRegistry { get; set; }


        // need to keep hold of the controller no matter how briefly, because otherwise the module init might get disposed of, which would kill off the services
        private ControlledWorkItem<ModuleController> WorkItem;
        private Microsoft.Practices.CompositeUI.WorkItem rootWorkItem;


        public override void AddServices()
        {
            base.AddServices();
            // The Spring root context; each object looked up below is optional and is added only
            // if the context defines it.
            IConfigurableApplicationContext applicationContext = (IConfigurableApplicationContext)ContextRegistry.GetContext();



            // The endpoint registry is registered with the default binding, and the remote logging
            // proxy that comes back is also handed to ServerTraceListener so trace output goes
            // through it.
            SpringServiceUtils.RegisterService<IEndPointRegistryService>(new Uri("3.2.8/endpoint-registry", UriKind.Relative),
                                                                                            rootWorkItem, ServiceUtils.GetDefaultBinding());


            ServerTraceListener.RemoteLoggingService = SpringServiceUtils.RegisterService<IRemoteLoggingService>(
                    new Uri("3.2.7/remotelogging", UriKind.Relative), rootWorkItem,
                    ServiceUtils.GetDefaultBinding());

            rootWorkItem.Services.AddNew<LicenseRegistryService, ILicenseRegistryService>();
            // The servers the sign-in form offers.
            rootWorkItem.Services.AddNew<ServiceRegistryService, IServiceRegistryService>();

            // Only added when no authentication service exists yet, so one that was registered
            // earlier is kept.
            if (!rootWorkItem.Services.Contains<LANBEREX.SmartClient.Infrastructure.Interface.Services.ISmartClientAuthenticationService>())
            {
                    rootWorkItem.Services.AddNew<UIAuthenticationService, LANBEREX.SmartClient.Infrastructure.Interface.Services.ISmartClientAuthenticationService>();
                    
            }
           
            IConfigurationService configurationService;

            // When defined, the cache interceptor is added as a plain item on the root work item.
            if (applicationContext.ContainsObject("cacheInterceptor"))
            {
                var cacheInterceptor = (CacheInterceptor)applicationContext.GetObject("cacheInterceptor");
                rootWorkItem.Items.Add(cacheInterceptor);
            }
            // to help with (non web-service) authorisation, we create an object in the "clientSecurityAdvice" object
            if (applicationContext.ContainsObject("clientSecurityAdvice"))
            {
                rootWorkItem.Items.Add(applicationContext.GetObject(("clientSecurityAdvice")));
            }
            if (applicationContext.ContainsObject("serviceActivityAdvice"))
            {
                rootWorkItem.Items.Add(applicationContext.GetObject(("serviceActivityAdvice")));
            }

            if (applicationContext.ContainsObject("clientConnectionAdvice"))
            {
                // Unlike the advice objects above, which go in as items, this one is registered as
                // a service under IClientConnectionService.
                rootWorkItem.Services.Add(typeof(IClientConnectionService), applicationContext.GetObject("clientConnectionAdvice"));
            }


            // Registered without a binding argument, unlike the versioned services above.
            SpringServiceUtils.RegisterService<IAssemblyRegistryService>(new Uri("assembly-registry", UriKind.Relative), rootWorkItem);
            rootWorkItem.Services.AddNew<LANBEREX.SmartClient.Infrastructure.Module.Services.AssemblyResolutionService, LANBEREX.SmartClient.Infrastructure.Interface.Services.IAssemblyResolutionService>();

            // The remote proxy is wrapped in ClientConfigurationService before registration, so
            // anyone asking for IConfigurationService gets the wrapper.
            configurationService = SpringServiceUtils.CreateService<IConfigurationService>(new Uri("3.2.9/configuration", UriKind.Relative), rootWorkItem);
            rootWorkItem.Services.Add<IConfigurationService>(new ClientConfigurationService(configurationService));


            // This permission comes with a config view type, and its display name comes from
            // PermissionNames.
            PermissionRegistry.RegisterPermission(new UIPermissionInfo("Infrastructure.PermissionNames.GeneralReportPermission", EnumUtils.GetDisplayName<PermissionNames>("Infrastructure.PermissionNames.GeneralReportPermission"), typeof(ReportPermission))
            {
                ConfigView = typeof(GeneralReportPermissionConfigView),
            });

            // Registered without a config view, unlike the report permission above.
            PermissionRegistry.RegisterPermission(new UIPermissionInfo("Infrastructure.PermissionNames.ManageSecurity", EnumUtils.GetDisplayName<PermissionNames>("Infrastructure.PermissionNames.ManageSecurity"), typeof(ManageSecurityPermission)));

            // initialise CurrentUICulture
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            // Created only after every service is registered, so anything the controller looks up
            // already exists.
            WorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
        }

        public override void Load()
        {
            base.Load();
            // note: because of the way that Controller is an abstract class with non standard constructors, we need to use
            // a cast here ;(
            WorkItemController workItemController = WorkItem.Controller;
            // Relies on AddServices having set WorkItem; without it this would dereference null.
            workItemController.Run();
        }
    }
}
