/*
 * Task list contract that loads the current tasks, or tasks filtered by an optional date range,
 * matter and employee, with switches for overdue and completed items. SetContextMode scopes the
 * list to a matter, a client or no context. Results arrive with their criteria and a total count.
 */
using System;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface ITaskListView
    {
        void LoadMyCurrentTasks();
        void LoadTasks(DateTime? minDateTime, DateTime? maxDateTime, long? matterId, long? employeeId, bool includeOverdue, bool hideCompleted);

        void SetContextMode(FormattedMatter matter);
        void SetContextMode(FormattedClient client);
        void SetContextMode();

        void UpdateData(FormattedTaskSearchCriteria criteria, ItemTrackingList<FormattedTask> tasks, long totalTasks);
        void UpdateLookUp(IList<FormattedEmployee> employees, IList<TaskStatusTypeInfo> taskStatuses);
    }
}
