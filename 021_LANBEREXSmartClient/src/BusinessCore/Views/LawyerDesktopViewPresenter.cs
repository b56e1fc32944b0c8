/*
 * Loads all employees through the business service when the view is ready, wraps each translated
 * record as a FormattedEmployee and hands the list to the view's lookup. On request it also
 * fetches a task calendar summary for a date range, optionally limited to one employee, and passes
 * it to the view.
 */
namespace LANBEREX.SmartClient.BusinessCore.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    public class LawyerDesktopViewPresenter : BaseBusinessCorePresenter<ILawyerDesktopView>
    {
        private IList<FormattedEmployee> allEmployees;

        public override void OnViewReady()
        {
            base.OnViewReady();
            // ToList materialises the query, so the field holds a fixed list instead of a deferred
            // query that would call the service again each time it is enumerated.
            this.allEmployees = (from ea in BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria { QuickSearchText = "" }, new LANBEREX.Infrastructure.Interface.PageInfo(0, int.MaxValue)) select new FormattedEmployee(EntityTranslatorService.Translate<Employee>(ea))).ToList();
            View.OnUpdateLookUp(allEmployees);
        }

        public void PopulateCalendarInfo(DateTime minDateTime, DateTime maxDateTime, long? employeeId)
        {
            // A null employeeId sends null EmployeeIDs rather than an empty array; for example, an
            // employeeId of 42 sends { 42 }.
            var taskCalendarInfo = new TaskCalendarInfo(BusinessCoreService.GetTaskCalendarSummary(new TaskSearchCriteria {
                                                                                                        TaskType = null,
                                                                                                        MinDateTime = minDateTime,
                                                                                                        MaxDateTime = maxDateTime,
                                                                                                        EmployeeIDs = employeeId == null ? null : new[] { employeeId.Value }
                                                                                                    }));

            View.OnUpdateCalendar(taskCalendarInfo);
        }
    }
}
