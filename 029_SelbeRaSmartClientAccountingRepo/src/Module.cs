/*
 * Adds the accounting report module to the Composite UI host. When services are added, it
 * registers one UI permission with the host's permission registry. When the module loads, it
 * creates a child work item and starts that item's controller.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Security;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report
{
    public class Module : ModuleInit
    {
        /// <summary>
        /// Root work item supplied by injection; both the child work item and the permissions
        /// registry are reached through it.
        /// </summary>
        WorkItem rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }


        public override void Load()
        {
            base.Load();
            // AddNew creates the work item as a child of the root, and its controller is a
            // ModuleController held through its base type.
            WorkItemController wic = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller;
            wic.Run();
        }

        public override void AddServices()
        {
            base.AddServices();
            RegisterPermissions();
        }

        private void RegisterPermissions()
        {
            IPermissionsRegistryService svc = rootWorkItem.Services.Get<IPermissionsRegistryService>();
            // The one key string names the permission and looks up its display name and
            // description in PermissionNames; ConfigView sets the view used to configure it.
            svc.RegisterPermission(new UIPermissionInfo("P:Accounting.MatterBasedCube", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.MatterBasedCube"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.MatterBasedCube"), typeof(MatterBasedCubePermission))
            {
                ConfigView = typeof(MatterBasedCubePermissionConfigView)
            });
        }


    }
}
