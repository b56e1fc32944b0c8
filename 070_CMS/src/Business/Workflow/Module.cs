/*
 * Hooks the workflow module into the composite UI host: the constructor creates a child work item
 * under the root, and Load runs its controller.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

namespace CMS.Business.Workflow
{
    public class Module : ModuleInit
    {
        /// <summary>
        /// Shared static; the request invoker resolves all its services through it, so it is null
        /// until the constructor runs.
        /// </summary>
        public static ControlledWorkItem<ModuleController> WorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            WorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
        }

        public override void AddServices()
        {
            base.AddServices();
        }

        public override void Load()
        {
            WorkItem.Controller.Run();
        }
    }
}
