/*
 * Extends EntityEditView with a single Employee tab, adding an EmployeeCoverView to the
 * presenter's WorkItem when the base asks for contributed tabs. Loading goes through the
 * presenter, which calls UpdateView to store formattedEmployee before that employee's entity is
 * loaded. Saving commits the employee after the base has committed the entity.
 */
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The employee editor: the entity editor of the employee's entity with the employee tab.
    /// Saving saves the entity, then the employee.
    /// </summary>
    [SmartPart]
    public class EmployeeEditView : EntityEditView, IEmployeeEditView
    {
        private EmployeeEditViewPresenter employeePresenter;
        private FormattedEmployee formattedEmployee;

        [CreateNew]
        public EmployeeEditViewPresenter EmployeeEditViewPresenter
        {
            set
            {
                employeePresenter = value;
                employeePresenter.View = this;
            }
        }

        protected override void OnContributeSmartParts(IWorkspace workspace)
        {
            var coverView = employeePresenter.WorkItem.SmartParts.AddNew<EmployeeCoverView>();
            workspace.Show(coverView, new XtraTabSmartPartInfo { Title = "Employee", Image = IconResources.Information_16, ActivateTab = false });
        }

        protected override void OnEntityCommitted(FormattedEntity entity)
        {
            base.OnEntityCommitted(entity);
            // Runs after the base commit, so the employee is saved after its entity.
            employeePresenter.Commit();
        }

        public void CreateEmployee()
        {
            CreateEntity();
        }

        public void EditEmployee(long employeeId)
        {
            employeePresenter.LoadEmployee(employeeId);
            // Relies on LoadEmployee having led to UpdateView; otherwise formattedEmployee is null
            // or left over from an earlier load.
            LoadEntity(formattedEmployee.Entity);
        }

        public void ViewEmployee(long employeeId)
        {
            EditEmployee(employeeId);
            // Disabling the whole editor after loading makes it view-only.
            Enabled = false;
        }

        public void UpdateView(FormattedEmployee employee)
        {
            formattedEmployee = employee;
        }
    }
}
