/*
 * Runs as a module of the composite UI framework. It takes the root WorkItem through its injection
 * constructor and uses it for two jobs. When services are added, it registers two UI permissions
 * in the root's permission registry. When the module loads, it creates a child controlled WorkItem
 * and runs that WorkItem's ModuleController.
 */
using LANBEREX.SmartClient.Infrastructure.Library;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.UIElements;
using DevExpress.XtraBars;
using System.Windows.Forms;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Views.Security;
using LANBEREX.BusinessCore.Interface.Security;
using SelbeRa.Client.BusinessCore.Views;

namespace LANBEREX.SmartClient.BusinessCore
{
    public class Module : ModuleInit
    {
        #region Construction

        /// <summary>
        /// Kept so that both Load and RegisterPermissions can reach the root's child WorkItems and
        /// its services.
        /// </summary>
        private WorkItem _rootWorkItem;

        

        /// <summary>
        /// ObjectBuilder picks this constructor and supplies the root WorkItem as a service
        /// dependency.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        #endregion Construction


        #region Methods
        /// <summary>
        /// Executed when the module is about to load and should initialize anything it needs to.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // AddNew both creates the ControlledWorkItem and adds it to the root's children, so
            // the controller lives inside that child WorkItem rather than in the root itself.
            ModuleController controller = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller;

            controller.Run();

        }

        public override void AddServices()
        {
            base.AddServices();

            // Permission registration runs after the base AddServices, so the permission registry
            // service has to be present in the root WorkItem by this point.
            RegisterPermissions();
        }

        private void RegisterPermissions()
        {
            IPermissionsRegistryService pRegistry = _rootWorkItem.Services.Get<IPermissionsRegistryService>();
            // Each permission pairs one key string with a display name and a description, both
            // looked up in PermissionNames under that same key, plus the permission type and the
            // view type used to configure it.
            pRegistry.RegisterPermission(new UIPermissionInfo("P:SafeCustody",
               EnumUtils.GetDisplayName<PermissionNames>("P:SafeCustody"),
               EnumUtils.GetDescription<PermissionNames>("P:SafeCustody"),
               typeof(SafeCustodyPermission))
            { ConfigView = typeof(SafeCustodyPermissionConfigView)});

            pRegistry.RegisterPermission(new UIPermissionInfo("P:MatterManagement",
               EnumUtils.GetDisplayName<PermissionNames>("P:MatterManagement"),
               EnumUtils.GetDescription<PermissionNames>("P:MatterManagement"),
               typeof(MatterManagementPermission))
            { ConfigView = typeof(MatterManagementPermissionConfigView) });
        }

        #endregion Methods
    }
}
