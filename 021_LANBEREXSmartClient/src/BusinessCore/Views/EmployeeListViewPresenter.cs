/*
 * Drives the employee list. Searches run on a worker thread through the business service, and the
 * paged results are wrapped as FormattedEmployee items and pushed into the view together with the
 * criteria used. The last accepted criteria and page are kept, so Reload can repeat them after a
 * delete or a committed edit. A search with no criteria shows the recently used employees instead.
 * Edit and create go through the action catalog, while delete and activate call the service.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EmployeeListViewPresenter : BaseBusinessCorePresenter<IEmployeeListView>
    {
        private ItemTrackingList<FormattedEmployee> employees;
        private UIEmployeeSearchCriteria criteria;
        private PageInfo currentPage;
        /// <summary>
        /// Incremented at the start of each criteria search; a search whose captured value no
        /// longer matches when its results return drops them.
        /// </summary>
        private int searchVersion;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        public void EditEmployee(FormattedEmployee employee)
        {
            // Opens the editor for this employee by its ID, then records the employee as recently
            // used, keyed by EmployeeID, so it appears in the no-criteria list.
            ActionCatalog.Execute("O:BusinessCore.EditEmployee", this.WorkItem, this, employee.EmployeeID);

            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<EmployeeSimpleAggregate>(employee.Inner), em => em.Employee.EmployeeID);
        }

        public void CreateEmployee()
        {
            ActionCatalog.Execute("O:BusinessCore.CreateEmployee", this.WorkItem, this, null);
        }

        public void DeleteEmployee(FormattedEmployee employee)
        {
            BusinessCoreService.DeleteEmployee(employee.EmployeeID);
            // The delete call is synchronous, so the reload only starts after it returns.
            Reload();
        }

        public void Search(UIEmployeeSearchCriteria uiCriteria, PageInfo pageInfo)
        {
            FindByCriteria(uiCriteria, pageInfo);
        }

        #region Event Subscription

        [EventSubscription("BusinessCore.EmployeeEditEmployeeCommitted")]
        public void OnEmployeeEditEmployeeCommitted(object sender, EventArgs<FormattedEmployee> e)
        {
            Reload();
        }

        #endregion Event Subscription

        public void Reload()
        {
            // currentPage is set only when a criteria search has delivered results, so before that
            // there is nothing to repeat.
            if (currentPage == null)
            {
                return;
            }
            FindByCriteria(criteria, currentPage);
        }

        private async void FindByCriteria(UIEmployeeSearchCriteria uiCriteria, PageInfo page)
        {
            // Example: a search with no page asks for index 0 with up to 200 employees.
            if (page == null)
                page = new PageInfo(0, 200);

            if (uiCriteria != null)
            {
                criteria = uiCriteria;
                var version = ++searchVersion;
                var serviceCriteria = uiCriteria.GetServiceCriteria();
                var employees = await Task.Run(() => BusinessCoreService.FindEmployeesByCriteria(serviceCriteria, page));
                // A newer search has started since this one; its results replace these.
                if (version != searchVersion)
                    return;
                currentPage = page;
                this.employees = new ItemTrackingList<FormattedEmployee>(PagedListBuilder.Build(employees, ea => new FormattedEmployee(EntityTranslatorService.Translate<Employee>(ea))));
                View.OnUpdateData(this.employees, criteria);
            }
            else
            {
                var recentlyUsedEmployees = SmartClientService.FindRecentlyUsed<FormattedEmployee>();
                // A page size of int.MaxValue puts every recently used employee on one page; this
                // branch leaves criteria, currentPage and searchVersion unchanged.
                View.OnUpdateData(PagedListBuilder.Build(recentlyUsedEmployees, new PageInfo(0, int.MaxValue)), null);
            }
        }

        public async Task ActivateEmployee(FormattedEmployee employee, bool activate)
        {
            // Runs the service call off the UI thread; the list is not reloaded here.
            await Task.Run(() =>
            {
                BusinessCoreService.ActivateEmployee(employee.EmployeeID, activate);
            });
        }
    }
}
