/*
 * Generic base for business-core presenters. The ServiceDependency attribute makes the
 * business-core, profile, report registry, printing, action catalog and module client services get
 * injected as properties when the presenter is built.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.BusinessCore.Interface.Configuration;


namespace LANBEREX.SmartClient.BusinessCore
{
    public class BaseBusinessCorePresenter<TView> : SmartClientPresenter<TView>
    {
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService ModuleService { get; set; }

        /// <summary>
        /// Calls GetBusinessCoreConfig on every read. Nothing is cached here.
        /// </summary>
        public BusinessCoreConfig BusinessCoreConfig { get { return BusinessCoreService.GetBusinessCoreConfig(); } }
    }
}
