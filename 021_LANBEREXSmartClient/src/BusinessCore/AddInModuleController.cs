/*
 * Sets up the business-core module when Run is called. It first registers entity translators, then
 * fills the root WorkItem with services. The UI authentication service replaces the existing one.
 * Optional advice objects are taken from the Spring application context when they are defined. The
 * profile and business-core services are always taken from that context. A report registry that
 * throws on every call is added, along with client-side services created here. ModuleActions is
 * added to this module's own WorkItem, and format providers are registered last.
 */
using System;
using System.Threading;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore.Formatters;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI.Services;
using Spring.Context;
using Spring.Context.Support;

namespace LANBEREX.SmartClient.BusinessCore
{
    public class AddInModuleController : ModuleController
    {
        private RibbonContributions contrib;
        private AutoResetEvent serviceResetEvent;
        private BDPrincipal principal;
        /// <summary>
        /// Holds the Spring context obtained in AddServices. It is null before Run.
        /// </summary>
        private IApplicationContext springContext;

        public override void Run()
        {
            // Translators are registered before any services are added or replaced.
            RegisterEntityTranslators();
            AddServices();

        }

        private void AddServices()
        {
            springContext = ContextRegistry.GetContext();

            // Removing the current IAuthenticationService first lets UIAuthenticationService take
            // that service slot on the root WorkItem.
            WorkItem.RootWorkItem.Services.Remove<IAuthenticationService>();
            WorkItem.RootWorkItem.Services.AddNew<UIAuthenticationService, IAuthenticationService>();

            // Each advice object is optional and is added only when its name exists in the Spring
            // context. The first two go into Items, while the third is registered as the
            // IClientConnectionService service.
            if (springContext.ContainsObject("clientSecurityAdvice"))
                WorkItem.RootWorkItem.Items.Add(springContext.GetObject("clientSecurityAdvice"));

            if (springContext.ContainsObject("serviceActivityAdvice"))
                WorkItem.RootWorkItem.Items.Add(springContext.GetObject("serviceActivityAdvice"));

            if (springContext.ContainsObject("clientConnectionAdvice"))
                WorkItem.RootWorkItem.Services.Add(typeof(IClientConnectionService), springContext.GetObject("clientConnectionAdvice"));

            // AddOnDemand defers creating the instance until the service is first requested. Every
            // member of NullReportRegistryService throws NotImplementedException, so resolving
            // IReportRegistryService succeeds but any call on it fails.
            WorkItem.RootWorkItem.Services.AddOnDemand<NullReportRegistryService, IReportRegistryService>();

            // Unlike the advice objects, these two are fetched without a ContainsObject check and
            // are cast directly, so both must be defined in the Spring context with matching
            // types.
            IProfileService profileService = (IProfileService)springContext.GetObject("profileService");
            IBusinessCoreService businessCoreService = (IBusinessCoreService)springContext.GetObject("businessCoreService");

            // These client services are constructed here and do not come from Spring.
            IBusinessCoreClientService moduleService = new BusinessCoreClientService();
            IStorageClientService storageService = new StorageClientService();

            WorkItem.RootWorkItem.Services.Add<IProfileService>(profileService);
            WorkItem.RootWorkItem.Services.Add<IBusinessCoreService>(businessCoreService);
            WorkItem.RootWorkItem.Services.Add<IBusinessCoreClientService>(moduleService);
            WorkItem.RootWorkItem.Services.Add<IStorageClientService>(storageService);

            // Added to this module's WorkItem, not to the root.
            WorkItem.Items.AddNew<ModuleActions>();

            // Runs after every service above has been added.
            RegisterFormatProviders();
        }

        private void RegisterFormatProviders()
        {
            // The registry is resolved from the module WorkItem's services, and each formatter is
            // keyed by the entity type it formats.
            IFormatProviderRegistry formatProviderRegistry = WorkItem.Services.Get<IFormatProviderRegistry>();
            formatProviderRegistry.RegisterFormatProvider(typeof(Matter), new MatterFormatter());
            formatProviderRegistry.RegisterFormatProvider(typeof(Employee), new EmployeeFormatter());
            formatProviderRegistry.RegisterFormatProvider(typeof(User), new UserFormatter());
        }

        private void RegisterEntityTranslators()
        {
            // Each translator is handed to the shared IEntityTranslatorService; the order of
            // registration is the order of these calls.
            IEntityTranslatorService entityTranslatorService = WorkItem.Services.Get<IEntityTranslatorService>();
            entityTranslatorService.RegisterEntityTranslator(new UserTranslator());
            entityTranslatorService.RegisterEntityTranslator(new EntityTranslator());
            entityTranslatorService.RegisterEntityTranslator(new ClientTranslator());
            entityTranslatorService.RegisterEntityTranslator(new ClientLabelTranslator());
            entityTranslatorService.RegisterEntityTranslator(new CountryStateTranslator());
            entityTranslatorService.RegisterEntityTranslator(new EntityAssociationTranslator());

            entityTranslatorService.RegisterEntityTranslator(new EmployeeTranslator());
            entityTranslatorService.RegisterEntityTranslator(new EmployeeMatterTranslator());
            entityTranslatorService.RegisterEntityTranslator(new MatterTranslator());
            entityTranslatorService.RegisterEntityTranslator(new MatterAssociateTranslator());
            entityTranslatorService.RegisterEntityTranslator(new MatterLabelTranslator());
            entityTranslatorService.RegisterEntityTranslator(new MatterPropertyValueTranslator());
            entityTranslatorService.RegisterEntityTranslator(new PropertyTranslator());
            entityTranslatorService.RegisterEntityTranslator(new TaskTranslator());

        }
        /// <summary>
        /// Placeholder IReportRegistryService used by AddServices. Each member throws
        /// NotImplementedException.
        /// </summary>
        private class NullReportRegistryService : IReportRegistryService
        {
            public TReport CreateReport<TReport>(string reportName)
            {
                throw new NotImplementedException();
            }
            public TReport CreateReport<TReport>(string reportName, string variationId)
            {
                throw new NotImplementedException();
            }
            public TReport CreateReport<TReport>(string reportName, LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
            {
                throw new NotImplementedException();
            }
            public bool ContainsReport(string reportName, string variationId)
            {
                throw new NotImplementedException();
            }
            public ReportInfo[] FindReports()
            {
                throw new NotImplementedException();
            }
            public ReportInfo[] FindReports(string reportName)
            {
                throw new NotImplementedException();
            }
            public void RegisterReport(ReportInfo reportInfo, object prototype)
            {
                throw new NotImplementedException();
            }
            public void RegisterReport<TReport>(ReportInfo reportInfo)
            {
                throw new NotImplementedException();
            }
            public void UnregisterReport(string reportName, string variationId)
            {
                throw new NotImplementedException();
            }
            public void PublishReport(string reportName, string variationId, object template)
            {
                throw new NotImplementedException();
            }
            public void RevertReport(string reportName)
            {
                throw new NotImplementedException();
            }
            public void UpdateServerReports()
            {
                throw new NotImplementedException();
            }
            public void DownloadReport(string reportName, string variationId)
            {
                throw new NotImplementedException();
            }
            public void UnpublishReport(string reportName, string variationId)
            {
                throw new NotImplementedException();
            }
            public void CustomiseReport(object report, CustomisationCompleteDelegate onComplete)
            {
                throw new NotImplementedException();
            }
            public void PublishReport(string reportName, string variationId, string displayName, object template)
            {
                throw new NotImplementedException();
            }
            public IReportController RunReport(string reportName, ReportContext context)
            {
                throw new NotImplementedException();
            }
        }
    }
}
