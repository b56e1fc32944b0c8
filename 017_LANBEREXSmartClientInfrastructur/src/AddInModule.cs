using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Library;
using Spring.Context;
using Spring.Context.Support;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;


namespace LANBEREX.SmartClient.Infrastructure.Module
{
    /// <summary>
    /// An AddIn module is essentially a duplicated infrastructure.
    /// It CANNOT rely on the client orchestration because it doesn't have a context.
    /// Its responsibility is simply to add the various objects to the containing application
    /// which the add in needs.
    /// </summary>
    public class AddInModule : ModuleInit, IAddInModule
    {

        /// <summary>
        /// The root work item is kept so that Load can create the add-in controller under it.
        /// </summary>
        [InjectionConstructor]
        public AddInModule([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

               

        public override void Load()
        {
            // The add-in has no client orchestration of its own, so the controller that registers
            // its services is started directly here.
            base.Load();
            // create a controller and run it
            var workItemController = (WorkItemController)_rootWorkItem.WorkItems.AddNew<ControlledWorkItem<AddInModuleController>>().Controller;
            workItemController.Run();
        }
        

        /// <summary>
        /// Work item responsible for the Add-ins
        /// </summary>
        private WorkItem _rootWorkItem;
    }


    public class AddInModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController
    {
        public override void Run()
        {
            AddServices();
        }

        private void AddServices() 
        {
            // Uses the global Spring context, which must already have been configured by the time
            // this runs.
            IConfigurableApplicationContext applicationContext = (IConfigurableApplicationContext)ContextRegistry.GetContext();

            if (applicationContext.ContainsObject("cacheInterceptor"))
            {
                var cacheInterceptor = (LANBEREX.SmartClient.Infrastructure.Library.Aspects.CacheInterceptor)applicationContext.GetObject("cacheInterceptor");
                base.WorkItem.RootWorkItem.Items.Add(cacheInterceptor);
            }

            // Services registered on demand are only created the first time they are requested.
            base.WorkItem.RootWorkItem.Services.AddOnDemand<ClientConfigurationService, IConfigurationService >();

            base.WorkItem.RootWorkItem.Services.AddOnDemand<AddinContextService, IAddinContextService>();
            base.WorkItem.RootWorkItem.Services.AddNew<SmartClientService, ISmartClientService>();

            // Any message box service already present is replaced; the remove is needed because
            // adding a second service of the same type would clash with the first.
            if (base.WorkItem.RootWorkItem.Services.Contains<IMessageBoxService>())
            {
                base.WorkItem.RootWorkItem.Services.Remove<IMessageBoxService>();
            }
            base.WorkItem.RootWorkItem.Services.AddOnDemand<DetailedMessageBoxService, IMessageBoxService>();

        }
    }
}
