/*
 * Base controller for work items that caches per-type view settings, shares services between
 * processes over local named pipes, queues background tasks and merges ribbon pages into menus.
 * View settings are read from the configuration service (user scope first, then system scope),
 * deserialized as XML and kept in a static cache shared by every controller; saving updates that
 * cache and writes user scope. Publishing hosts a work item service on its own thread until the
 * work item is disposed, while subscribing adds a client proxy for such an endpoint to the root
 * work item. The constructor builds the binding both sides use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Principal;
using System.Configuration;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Domain;
using DevExpress.XtraEditors;
using System.ComponentModel;
using Spring.Aop.Framework;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
    public class ModuleController : WorkItemController
    {
        private NetNamedPipeBinding binding;

        private const string NamedPipeBaseUri = @"net.pipe://localhost/selbera/services/";
        
        /// <summary>
        /// Static, so every controller instance feeds the same queue through RunAsyncTask.
        /// </summary>
        private static AsyncTaskQueue taskQueue = new AsyncTaskQueue();

        // registered services
        private IDictionary<Type, ServiceInfo> services = new Dictionary<Type, ServiceInfo>();

        // global config
        private static IDictionary<Type, object> configSettings = new Dictionary<Type, object>();

        //global unpublish event handler
        private EventHandler unpublishHandler;

        protected bool IsSchedulerService
        {
            get
            {
                // True only when the hosting application domain's friendly name begins with this
                // prefix.
                return AppDomain.CurrentDomain.FriendlyName.StartsWith("IxmeVex.Scheduler");
            }
        }

        public ModuleController()
        {
            InitServiceBroker();

            // Set Default Report Viewer Properties 
            DevExpress.XtraReports.Configuration.Settings.Default.UserDesignerOptions.ReportLoadingRestrictionLevel = DevExpress.XtraReports.UI.RestrictionLevel.ExtensionsAndReferences;
        }

        /// <summary>
        /// The cached value is only a fallback: the service is still queried on every call. Any
        /// exception (missing service, cast or deserialization failure) is swallowed. For example,
        /// with no user or system record and nothing cached, a new TConfig() is created, cached and
        /// returned.
        /// </summary>
        public TConfig GetViewConfig<TConfig>() where TConfig : BaseConfig, new()
        {
            TConfig result = default(TConfig);

            try
            {
                //load from cache if available
                if (configSettings.ContainsKey(typeof(TConfig)))
                {
                    result = (TConfig)configSettings[typeof(TConfig)];
                } 

                // User scope is tried first and system scope second, both keyed by the type's full
                // name and "Global".
                var configSetting = ConfigurationService.GetConfig(ConfigScopeType.User, typeof(TConfig).FullName, "Global", this.Identity.UserID);

                if (configSetting == null) {
                    configSetting = ConfigurationService.GetConfig(ConfigScopeType.System, typeof(TConfig).FullName, "Global", this.Identity.UserID);
                }

                if(configSetting != null) {
                    result = (TConfig)(new DataContractSerializer((typeof(TConfig)))).ReadObject(new XmlTextReader(new StringReader(configSetting.ConfigData)));        
                }
            } 
            catch
            { }

            if (result == null)
            {
                result = new TConfig();
            }

            // Defaults are cached too, so a later failed lookup returns this same instance.
            configSettings[typeof(TConfig)] = result;

            return result;
        }

        /// <summary>
        /// The cache is updated before serializing, so it holds the new settings even if the
        /// service call throws. Only user scope is written, and GetViewConfig prefers it over
        /// system scope.
        /// </summary>
        public void SaveViewConfig<TConfig>(TConfig config) where TConfig : BaseConfig
        {
            Guard.ArgumentNotNull(config, "config");

            //local cache
            configSettings[typeof(TConfig)] = config;

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            DataContractSerializer xmlSerializer = new DataContractSerializer(typeof(TConfig));

            xmlSerializer.WriteObject(xmlWriter, config);

            ConfigurationService.SaveConfig(ConfigScopeType.User, typeof(TConfig).FullName, "Global", stringWriter.ToString(), this.Identity.UserID);
        }

        protected IConfigurationService ConfigurationService { get { return this.WorkItem.Services.Get<IConfigurationService>();  } }

        protected void RunAsyncTask(Action<ExecutionState> runAction, Action<ExecutionState> completeAction, ExecutionState runArgs)
        {
            taskQueue.LoadAsync(runAction, completeAction, runArgs);
        }

        /// <summary>
        /// Size and quota limits are raised to Int32.MaxValue so large messages, strings and arrays
        /// are not rejected by the default quotas. Publishing and subscribing share this one
        /// binding, so their settings match.
        /// </summary>
        private void InitServiceBroker()
        {
            this.binding = new NetNamedPipeBinding();
            this.binding.MaxReceivedMessageSize = Int32.MaxValue;
            this.binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            this.binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
        }

        /// <summary>
        /// The address is the base URI plus name, which matches the relative address used in
        /// ServiceInfo.Host. The proxy is registered on the root work item, so the whole
        /// application can resolve it.
        /// </summary>
        protected void SubscribeService<TInterface>(string name)
        {
            EndpointAddress endpointAddress = new EndpointAddress(new Uri(NamedPipeBaseUri + name));

            ChannelFactory<TInterface> channelFactory = new ChannelFactory<TInterface>(this.binding, endpointAddress);

            TInterface proxy = channelFactory.CreateChannel();

            this.WorkItem.RootWorkItem.Services.Add<TInterface>(proxy);
        }

        protected void PublishService<TInterface>(string name)
        {
            ServiceInfo info;

            // The instance hosted is whichever implementation this work item's services return for
            // the interface.
            services[typeof(TInterface)] = info = new ServiceInfo(name, typeof(TInterface), binding, this.WorkItem.Services.Get<TInterface>(), Thread.CurrentPrincipal);
            info.HostThread = new Thread(new ThreadStart(info.Host));
            // The host thread takes the caller's UI culture.
            info.HostThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            info.HostThread.Start();

            // The handler is attached once per controller. It reads the dictionary when the work
            // item is disposed, so services published after attachment are also stopped.
            if (this.unpublishHandler == null)
            {
                this.unpublishHandler = (sender, args) =>
                {
                    foreach (ServiceInfo serviceInfo in services.Values)
                    {
                        serviceInfo.StopSignal.Set();
                    }
                };

                this.WorkItem.Disposed += unpublishHandler;
            }
        }

        /// <summary>
        /// On the first call for a site name, the site is registered over the page's groups and the
        /// page is added to "MainMenu". On later calls with the same site name, only the page's
        /// groups are added to the existing site.
        /// </summary>
        public static void RegisterAndExtendMenu(Microsoft.Practices.CompositeUI.WorkItem workItem, string extensionSiteName, DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage)
        {
            if(!workItem.UIExtensionSites.Contains(extensionSiteName)) 
            {
                workItem.UIExtensionSites.RegisterSite(
                    extensionSiteName, new RibbonPageGroupCollectionUIAdapter(ribbonPage.Groups));
                workItem.UIExtensionSites["MainMenu"].Add<DevExpress.XtraBars.Ribbon.RibbonPage>(ribbonPage);
            } 
            else 
            { 
                foreach(DevExpress.XtraBars.Ribbon.RibbonPageGroup pageGroup in ribbonPage.Groups)
                {
                    workItem.UIExtensionSites[extensionSiteName].Add<DevExpress.XtraBars.Ribbon.RibbonPageGroup>(pageGroup);
                }
            }
        }
        
        /// <summary>
        /// Holds what one published service needs to be hosted on a background thread.
        /// </summary>
        private class ServiceInfo
        {
            private AutoResetEvent stopSignal;
            private IPrincipal principal;
            private object instance;
            private Type registerAs;
            private string name;
            private Binding binding;

            public ServiceInfo(string name, Type registerAs, Binding binding, object instance, IPrincipal principal)
            {
                this.name = name;
                this.instance = instance;
                this.principal = principal;
                this.registerAs = registerAs;
                this.binding = binding;
                this.stopSignal = new AutoResetEvent(false);
            }

            public AutoResetEvent StopSignal { get { return this.stopSignal; } }

            public Thread HostThread { get; set; }

            /// <summary>
            /// Runs on its own thread and blocks on StopSignal. When the signal is set, the using
            /// block disposes, and so closes, the host.
            /// </summary>
            public void Host()
            {
                using (ServiceHost serviceHost = new ServiceHost(instance, new Uri(NamedPipeBaseUri)))
                {
                    ServiceBehaviorAttribute serviceBehavior = serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>();
                    // With a single instance and multiple concurrency, one object serves calls
                    // from several threads at once.
                    serviceBehavior.InstanceContextMode = InstanceContextMode.Single;
                    serviceBehavior.ConcurrencyMode = ConcurrencyMode.Multiple;
                    serviceHost.AddServiceEndpoint(this.registerAs, this.binding, name);
                    serviceHost.Open();
                    this.stopSignal.WaitOne();
                }
            }
        }

        #region Security Properties

        /// <summary>
        /// The current principal's identity is cast directly, so a principal whose identity is not
        /// a BDIdentity throws here. The config methods take the user ID from this property.
        /// </summary>
        public BDIdentity Identity { get { return (BDIdentity)Thread.CurrentPrincipal.Identity; } }

        #endregion
    }
}
