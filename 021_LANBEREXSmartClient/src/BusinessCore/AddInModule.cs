/*
 * Module entry point that keeps the injected root WorkItem. When loaded, it adds a child
 * ControlledWorkItem that hosts AddInModuleController and runs that controller, which registers
 * the module's translators, services and formatters.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;



namespace LANBEREX.SmartClient.BusinessCore
{
    public class AddInModule : ModuleInit, IAddInModule
    {
        private WorkItem _rootWorkItem;

        [InjectionConstructor]
        public AddInModule(
            [ServiceDependency]
			WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            ControlledWorkItem<AddInModuleController> controller = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<AddInModuleController>>();
            controller.Controller.Run();
        }
    }
}
