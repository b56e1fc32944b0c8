/*
 * Module entry point that creates the work item the rest of this assembly reaches through the
 * static Module.WorkItem. The constructor builds a child work item under the root and registers
 * types from the assembly holding JalravelPermission for serialization. AddServices swaps the root
 * authentication service and adds a file distributor. Load then starts the module controller.
 */
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure;
using CMS.EvlaLin.UI.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Jalravel.Client.Services;
using IxmeVex.Jalravel.Interface.Security;
using IxmeVex.Jalravel.Interface.Services;

namespace CMS.EvlaLin.UI
{
    public class Module : ModuleInit
    {
        /// <summary>
        /// This field is static, so every reader shares it, and Module.WorkItem returns null until
        /// the constructor has run.
        /// </summary>
        private static ControlledWorkItem<ModuleController> s_WorkItem;

        public static WorkItem WorkItem { get { return s_WorkItem; } }

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            s_WorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            SerializationUtils.RegisterKnownTypes(typeof(JalravelPermission).Assembly);
        }

        public override void AddServices()
        {
            base.AddServices();

            // The existing registration is removed first so that this module's
            // AuthenticationService takes its place under the same interface.
            WorkItem.RootWorkItem.Services.Remove<ISmartClientAuthenticationService>();
            WorkItem.RootWorkItem.Services.AddNew<AuthenticationService, ISmartClientAuthenticationService>();

            WorkItem.RootWorkItem.Services.AddNew<FileToDistributor, IFileToDistributor>();
        }

        public override void Load()
        {
            base.Load();
            s_WorkItem.Controller.Run();
        }
    }
}
