/*
 * Keeps one FormattedEmployee for an employee edit view, either loaded through the business-core
 * service or built blank from an entity, and pushes it to the view after announcing it to
 * descendant work items. Picking an entity in the entity editor triggers a search by entity ID:
 * exactly one match loads that employee, anything else creates a new one. Commit runs a
 * cancellable committing topic, then a commit topic whose handlers supply a state object. Selected
 * fields are copied onto that state object, which replaces the held employee and is saved.
 * Committed topics are then fired, and the employee is recorded as recently used. A billing-side
 * change to the same employee feeds two flags back and commits again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Interface.Commands;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using IxmeVex.Jalravel.Interface.Services;


namespace IxmeVex.BusinessCore.Client.Views
{
    public class IntegratedEmployeeEditViewPresenter : LANBEREX.SmartClient.Infrastructure.Library.UI.SmartClientPresenter<IIntegratedEmployeeEditView>
    {
        /// <summary>
        /// Shared by every method below and null until CreateEmployee or LoadEmployee has run.
        /// Commit and the billing handler read it without a null check, so one of those two must
        /// come first.
        /// </summary>
        private FormattedEmployee formattedEmployee;
        public FormattedEmployee FormattedEmployee
        {
            get
            {
                return formattedEmployee;
            }
        }
        /// <summary>
        /// These properties are filled by CompositeUI injection when the presenter is built.
        /// BusinessCoreService does the loading, searching and saving here.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }
        [ServiceDependency]
        public IIntegrationService IntegrationService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog
        {
            get;
            set;
        }

        /// <summary>
        /// The passed entity object itself becomes employee.Entity. Assigning a new User therefore
        /// replaces any User already on the caller's entity.
        /// </summary>
        public FormattedEmployee CreateEmployee(Entity entity)
        {
            var employee = new Employee { Entity = entity };

            employee.Entity.User = new User();

            formattedEmployee = new FormattedEmployee(employee);

            // Descendant work items learn of the new employee before the view shows it.
            NotifyEmployeeSelected();
            View.OnUpdateData(formattedEmployee);
            return formattedEmployee;
        }
        /// <summary>
        /// If fetching or translating fails, the view is closed before the exception is rethrown,
        /// so no half-loaded editor is left open.
        /// </summary>
        public void LoadEmployee(long c1EmployeeId)
        {
            try
            {
                var employee = EntityTranslatorService.Translate<Employee>(BusinessCoreService.GetEmployeeByID(c1EmployeeId));
                
                this.formattedEmployee = new FormattedEmployee(employee);

                // Guarantees a User object, because NotifyEmployeeCommitting reads
                // Entity.User.UserID unguarded.
                if (formattedEmployee.Entity.User == null)
                    formattedEmployee.Entity.User = new User();

                NotifyEmployeeSelected();
                View.OnUpdateData(formattedEmployee);
            }
            catch
            {
                CloseView();
                throw;
            }
        }
        /// <summary>
        /// Acts only when the event concerns the employee held here. It copies ReallocateFees and
        /// StorageID and then runs a full Commit, which can still be refused by the User check or a
        /// cancelling subscriber.
        /// </summary>
        [EventSubscription("BusinessCore.EmployeeAttributeChangedInBilling")]
        public void OnEmployeeAttributeChangedInBilling(object sender, EntityCommittingEventArgs<FormattedEmployee> e)
        {
            var data = e.Entity;

            // Two-way binding currently only for status-flags
            if (formattedEmployee.EmployeeID == data.EmployeeID)
            {
                formattedEmployee.ReallocateFees = data.ReallocateFees;
                formattedEmployee.StorageID = data.StorageID;
                Commit();
            }
        }

        [EventSubscription("BusinessCore.EntityEditEntitySelected", ThreadOption.UserInterface)]
        public void OnEntityEditEntitySelected(object sender, EventArgs<FormattedEntity> e)
        {
            FormattedEntity newEntity = e.Data;

            // If nothing is loaded yet the check falls through and a lookup is made. A null
            // newEntity means nothing is selected, so nothing is done.
            if (newEntity == null)
                return;
            // When the selected entity is the one already held, nothing is reloaded, which keeps
            // unsaved edits.
            if (formattedEmployee != null && this.formattedEmployee != null && newEntity != null &&
                formattedEmployee.EntityID == newEntity.EntityID)
            {
                //The entity is already displayed, not doing anything.
                return;
            }

            // Stays null when EntityID is 0, so a not-yet-saved entity always goes to
            // CreateEmployee without a search.
            Employee[] listEmployee = null;
            if (newEntity.EntityID != 0)
            {
                listEmployee = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria { EntityID = newEntity.EntityID }, new PageInfo(0, 1)).Select(ag => EntityTranslatorService.Translate<Employee>(ag)).ToArray();
            }
            // For example, a search returning one employee loads it by its ID. Zero or several
            // results fall through to creating a new employee around e.Data.Inner.
            if (listEmployee != null && listEmployee.Length == 1)
            {
                LoadEmployee(listEmployee.First().EmployeeID);
            }
            else
            {
                CreateEmployee(e.Data.Inner);
            }
        }
        /// <summary>
        /// Returns false only when NotifyEmployeeCommitting blocks the save. The result is true
        /// both after saving and when a handler cleared Handled and nothing was saved.
        /// </summary>
        public bool Commit()
        {
            // Captured before the held employee is replaced by the handler's state object, so the
            // committed event reports Created or Modified from the state before the save.
            bool creatingNew = formattedEmployee.EmployeeID == 0;

            if (!NotifyEmployeeCommitting())
            {
                return false;
            }

            // Handled starts as true, so the save path runs unless a commit handler sets it to
            // false.
            var commitEventArgs = new CommitEventArgs<FormattedEmployee>(formattedEmployee) { Handled = true };
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeCommit"].Fire(this, commitEventArgs, WorkItem, PublicationScope.WorkItem);

            if (commitEventArgs.Handled)
            {
                // The handler's state object becomes the new held employee. Only the fields listed
                // below are carried over from the presenter's copy; every other value comes from
                // the state object.
                FormattedEmployee client = commitEventArgs.State;
                client.CostCentreID = formattedEmployee.CostCentreID;
                client.RateSetID = formattedEmployee.RateSetID;
                client.ReallocateFees = formattedEmployee.ReallocateFees;
                client.DailyTargetUnits = formattedEmployee.DailyTargetUnits;
                client.ByDayTargetUnits = formattedEmployee.ByDayTargetUnits;

                client.WeeklyTargetUnits = formattedEmployee.WeeklyTargetUnits;
                client.DailyTargetAmount = formattedEmployee.DailyTargetAmount;
                client.ByDayTargetAmount = formattedEmployee.ByDayTargetAmount;
                client.WeeklyTargetAmount = formattedEmployee.WeeklyTargetAmount;
                client.DailyNonChargeableTargetUnits = formattedEmployee.DailyNonChargeableTargetUnits;
                client.ByDayNonChargeableTargetUnits = formattedEmployee.ByDayNonChargeableTargetUnits;
                client.WeeklyNonChargeableTargetUnits = formattedEmployee.WeeklyNonChargeableTargetUnits;
                client.DailyNonChargeableTargetAmount = formattedEmployee.DailyNonChargeableTargetAmount;
                client.ByDayNonChargeableTargetAmount = formattedEmployee.ByDayNonChargeableTargetAmount;
                client.WeeklyNonChargeableTargetAmount = formattedEmployee.WeeklyNonChargeableTargetAmount;

                client.StorageID = formattedEmployee.StorageID;
                client.LedesJobTitleCode = formattedEmployee.LedesJobTitleCode;

                this.formattedEmployee = client;

                // The aggregate is built from the object that just replaced formattedEmployee, so
                // it carries the handler's EmployeeID together with the copied settings.
                BusinessCoreService.SaveEmployeeUpdate(new EmployeeUpdateSimpleAggregate()
                {
                    EmployeeID = formattedEmployee.EmployeeID,
                    RateSetID = formattedEmployee.RateSetID,
                    ReallocateFees = formattedEmployee.ReallocateFees,
                    CostCentreID = formattedEmployee.CostCentreID,
                    LedesJobTitleCode = formattedEmployee.LedesJobTitleCode,
                    DailyTargetUnits = formattedEmployee.DailyTargetUnits,
                    PerDayTargetUnits = formattedEmployee.PerDayTargetUnits,
                    WeeklyTargetUnits = formattedEmployee.WeeklyTargetUnits,
                    DailyTargetAmount = formattedEmployee.DailyTargetAmount,
                    PerDayTargetAmount = formattedEmployee.PerDayTargetAmount,
                    WeeklyTargetAmount = formattedEmployee.WeeklyTargetAmount,
                    DailyNonChargeableTargetUnits = formattedEmployee.DailyNonChargeableTargetUnits,
                    PerDayNonChargeableTargetUnits = formattedEmployee.PerDayNonChargeableTargetUnits,
                    WeeklyNonChargeableTargetUnits = formattedEmployee.WeeklyNonChargeableTargetUnits,
                    DailyNonChargeableTargetAmount = formattedEmployee.DailyNonChargeableTargetAmount,
                    PerDayNonChargeableTargetAmount = formattedEmployee.PerDayNonChargeableTargetAmount,
                    WeeklyNonChargeableTargetAmount = formattedEmployee.WeeklyNonChargeableTargetAmount,
                    StorageID = formattedEmployee.StorageID

                });

                // Runs after the save so the work item ID and events use the saved EmployeeID.
                NotifyEmployeeCommitted(creatingNew);
                View.OnUpdateData(formattedEmployee);
            }

            return true;
        }
        /// <summary>
        /// Blocks the commit in two ways: a UserID of 0 shows an error box, and any descendant
        /// subscriber that sets Cancel on the committing event stops the save.
        /// </summary>
        private bool NotifyEmployeeCommitting()
        {
            if (formattedEmployee.Entity.User.UserID == 0)
            {
                MessageBoxService.Show("Please specify a valid User on the Security tab before saving this employee", "Save Employee", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            var committingEventArgs = new EntityCommittingEventArgs<FormattedEmployee>(formattedEmployee);
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeCommitting"].Fire(this, committingEventArgs, WorkItem, PublicationScope.Descendants);

            return !committingEventArgs.Cancel;
        }
        private void NotifyEmployeeCommitted(bool creatingNew)
        {
            string employeeWorkItemId = string.Format("workitem://BusinessCore/EditEmployee/{0}", formattedEmployee.EmployeeID);

            if (WorkItem.ID != employeeWorkItemId)
            {
                WorkItem.ID = employeeWorkItemId;
            }

            // The local topic goes to descendant work items; the next one is published globally
            // with no work item and carries the inner Employee.
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeCommitted"].Fire(this, new EventArgs<FormattedEmployee>(formattedEmployee), WorkItem, PublicationScope.Descendants);
            WorkItem.EventTopics["event://LANBEREX.BusinessCore/EmployeeCommitted"].Fire(this, new ChangedEventArgs<Employee>(creatingNew ? ChangedEventType.Created : ChangedEventType.Modified, formattedEmployee.Inner), null, PublicationScope.Global);
            // The lambda picks the employee ID as the key for the recently-used record.
            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<EmployeeSimpleAggregate>(formattedEmployee.Inner), fc => fc.Employee.EmployeeID);
        }

        /// <summary>
        /// Tells descendant work items which employee is now current; called after both loading and
        /// creating.
        /// </summary>
        private void NotifyEmployeeSelected()
        {
            var eventArgs = new EventArgs<FormattedEmployee>(formattedEmployee);
            WorkItem.EventTopics["BusinessCore.EmployeeEditEmployeeChanged"].Fire(this, eventArgs, WorkItem, PublicationScope.Descendants);
        }
    }
}
