/*
 * Registers the Ireland accounting client module on top of the base accounting module. It keeps
 * the root WorkItem and, during Load, creates and starts the main module controller and the report
 * controller as child work items. Before the main controller runs, its entity and employee
 * permission checks are wired into the shared directory search manager. AddServices only defers to
 * the base class.
 */
namespace IxmeVex.Accounting.Ireland.Client
{
    using LANBEREX.SmartClient.Accounting;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Interface;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.ObjectBuilder;
    using CMS.Ui.DataDriven.Render;

    public class Module : IxmeVex.Accounting.Client.Module
    {
        private WorkItem rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
            : base(rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        public override void AddServices()
        {
            base.AddServices();
        }

        public override void Load()
        {
            // Applies a global DevExpress setting for every editor: value-change events fire after
            // a 250 delay.
            DevExpress.XtraEditors.Repository.RepositoryItem.EditValueChangedFiringDelay = 250;
            var workItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            var reportModuleController = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ReportModuleController>>();
            // Both permission functions are attached before Run, so directory searches started
            // during Run already use them.
            DirectorySearchActionManager.Instance.EntityPermissionFunc = workItem.Controller.GetAllowedEntities;
            DirectorySearchActionManager.Instance.EmployeePermissionFunc = workItem.Controller.GetAllowedEmployees;
            workItem.Controller.Run();
            reportModuleController.Controller.Run();
        }
    }
}
