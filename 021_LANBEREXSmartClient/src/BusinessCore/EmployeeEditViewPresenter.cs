/*
 * Keeps one employee, wrapped for display, as the edit view's current record and keeps it in step
 * with the entity editor and the backend service. Selecting an entity either loads the single
 * employee linked to it or starts a new one around it. Each load or creation broadcasts the change
 * to descendant work items and refreshes the view. Committing first lets listeners veto, then
 * saves through the business service and replaces the held employee with the returned result
 * before notifying again.
 */
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore
{
    public class EmployeeEditViewPresenter : BaseBusinessCorePresenter<IEmployeeEditView>
    {
        /// <summary>
        /// The employee being edited; null until CreateEmployee or LoadEmployee runs, and replaced
        /// by a new wrapper after each save.
        /// </summary>
        private FormattedEmployee formattedEmployee;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        public FormattedEmployee CreateEmployee(Entity entity)
        {
            var employee = new Employee {Entity = entity};
            // A fresh empty User is attached, overwriting any user the entity already had.
            employee.Entity.User = new User();
            formattedEmployee = new FormattedEmployee(employee);
            NotifyEmployeeSelected();
            View.UpdateView(formattedEmployee);
            return formattedEmployee;
        }

        public void LoadEmployee(long employeeId)
        {
            var employee = EntityTranslatorService.Translate<Employee>(BusinessCoreService.GetEmployeeByID(employeeId));
            formattedEmployee = new FormattedEmployee(employee);

            // The stored employee may come back without a user; an empty one is attached so code
            // reading Entity.User after a load finds an object.
            if (formattedEmployee.Entity.User == null)
            {
                formattedEmployee.Entity.User = new User();
            }

            NotifyEmployeeSelected();
            View.UpdateView(formattedEmployee);
        }

        [EventSubscription("BusinessCore.EntityEditEntitySelected", ThreadOption.UserInterface)]
        public void OnEntityEditEntitySelected(object sender, EventArgs<FormattedEntity> e)
        {
            var formattedEntity = e.Data;
            // Re-selecting the entity that the held employee already belongs to returns early, so
            // the current wrapper and its edits are kept.
            if (formattedEmployee != null && formattedEntity != null && formattedEmployee.EntityID == formattedEntity.EntityID)
            {
                return;
            }

            Employee[] employees = null;
            // With EntityID 0 the search is skipped, employees stays null and control falls
            // through to CreateEmployee.
            if (formattedEntity.EntityID != 0)
            {
                employees = BusinessCoreService
                    .FindEmployeesByCriteria(new EmployeeSearchCriteria {EntityID = formattedEntity.EntityID}, new PageInfo(0, 200))
                    .Select(ag => EntityTranslatorService.Translate<Employee>(ag))
                    .ToArray();
            }

            // Only a single match is loaded; zero matches or several within the requested
            // PageInfo(0, 200) lead to a new employee built around the entity.
            if (employees != null && employees.Length == 1)
            {
                LoadEmployee(employees.First().EmployeeID);
                return;
            }

            CreateEmployee(e.Data.Inner);
        }

        [EventSubscription("BusinessCore.EntityEditEntityCommitted")]
        public void OnEntityCommitted(object sender, EventArgs<FormattedEntity> e)
        {
            // formattedEmployee must already be set here, as it is dereferenced without a check;
            // the committed entity then goes into the next Commit.
            formattedEmployee.Entity = e.Data;
        }

        public void Commit()
        {
            // Listeners can set Cancel on the committing args to stop the save, and nothing is
            // sent to the service then.
            if (!NotifyEmployeeCommitting())
            {
                return;
            }

            var aggregate = new EmployeeUpdateAggregate {Employee = formattedEmployee.Inner};
            var result = BusinessCoreService.SaveEmployee(aggregate);
            // The held wrapper is rebuilt from what the service returned, so the later events and
            // the view see the saved state rather than what was sent.
            formattedEmployee = new FormattedEmployee(EntityTranslatorService.Translate<Employee>(result));
            NotifyEmployeeCommitted();

            View.UpdateView(formattedEmployee);
            NotifyEmployeeSelected();
        }

        private bool NotifyEmployeeCommitting()
        {
            var e = new EntityCommittingEventArgs<FormattedEmployee>(formattedEmployee);
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeCommitting"].Fire(this, e, WorkItem, PublicationScope.Descendants);
            // Cancel is read after Fire returns, so subscribers veto by setting it on the shared
            // args.
            return !e.Cancel;
        }

        private void NotifyEmployeeCommitted()
        {
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeCommitted"].Fire(this, new EventArgs<FormattedEmployee>(formattedEmployee), WorkItem, PublicationScope.Descendants);
        }

        private void NotifyEmployeeSelected()
        {
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeChanged"].Fire(this, new EventArgs<FormattedEmployee>(formattedEmployee), WorkItem, PublicationScope.Descendants);
        }
    }
}
