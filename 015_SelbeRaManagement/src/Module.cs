using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using SelbeRa.Management.Interface.Constants;
using SelbeRa.Management.Client;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.Management.Client.Views;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using SelbeRa.Management.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace SelbeRa.Management {
    ///<Summary>
    /// Client-side Module
    /// Exposes the client-side services and control this module provides
    /// Serves as a point of interface between the Main Module and this Module
    /// This module provides User Admin
    ///</Summary>
    public class Module: ModuleInit {
        //Private
        private WorkItem _rootWorkItem;
        ///<Summary>
        /// Constructor
        ///</Summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem) {
            // The root work item is kept because the module is built before Load and AddServices
            // run, and both of them work through it.
            this._rootWorkItem = rootWorkItem;
        }
        ///<Summary>
        /// Instantiate
        ///</Summary>
        public override void Load() {
            // Run the base load before the controller, so that whatever the base class sets up is
            // in place before the ribbon and commands are wired.
            base.Load();
            // The controller lives in its own child work item under the root, so its commands and
            // items are scoped to that child.
            Client.ModuleController controller = this._rootWorkItem.WorkItems.AddNew<ControlledWorkItem<Client.ModuleController>>().Controller;
            controller.Run();
        }
        ///<Summary>
        /// Add services to the WorkItem
        ///</Summary>
        public override void AddServices() {
            // AddServices runs before Load, so the permission is registered before any controller
            // asks whether it is granted.
            base.AddServices();
            // The permission key string must match a PermissionNames entry, or the display name
            // and description lookups cannot resolve it.
            this.RegisterPermissions();
        }

        ///<Summary>
        /// Registers the app permissions
        ///</Summary>
        private void RegisterPermissions() {
            // register permissions
            this._rootWorkItem.Services.Get<IPermissionsRegistryService>().RegisterPermission(
                new UIPermissionInfo(
                    "P:SystemAdministration",
                    EnumUtils.GetDisplayName<PermissionNames>("P:SystemAdministration"),
                    EnumUtils.GetDescription<PermissionNames>("P:SystemAdministration"),
                    typeof(SystemAdminPermission)) {
                        ConfigView = typeof(SystemAdminPermissionConfigView)
                    });
        }
    }
}
