/*
 * Turns a TaskSearchCriteria into one filter expression over domain tasks for use in a query.
 * Starting from an always-true predicate, each populated criterion adds a condition joined with
 * AND, so unset criteria impose no restriction, and a TaskID overrides everything else. The
 * lambdas capture the criteria object itself, so its fields are read when the query is evaluated,
 * not when the expression is built.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.Expressions
{
    public static class TaskExpressions
    {
        public static Expression<Func<LANBEREX.Infrastructure.Domain.Task, bool>> MakeTaskQuery(TaskSearchCriteria criteria)
        {
            var expression = PredicateBuilder.True<LANBEREX.Infrastructure.Domain.Task>();

            // When a task id is given, only that condition is applied; type, dates, employees and
            // every other criterion are ignored.
            if (criteria.TaskID.HasValue)
            {
                expression = expression.And(ts => ts.TaskID == criteria.TaskID);
            }

            else
            {
                #region Specific Task Type

                if (criteria.TaskType.HasValue)
                    expression = expression.And(ts => ts.TaskType == (int)criteria.TaskType);

                #endregion

                #region Datetimes Query

                // The date window applies only when both bounds are set; with only one of them, no
                // date condition is added. Each bound can be met by DueOn or by RemindOn
                // independently: with a window of day 10 to day 20, a task due on day 5 with a
                // reminder on day 12 passes the lower bound through RemindOn and the upper bound
                // through DueOn.
                if (criteria.MinDateTime.HasValue && 
                    criteria.MaxDateTime.HasValue)
                {
                    Expression<Func<LANBEREX.Infrastructure.Domain.Task, bool>> datetimeExpression = PredicateBuilder.True<LANBEREX.Infrastructure.Domain.Task>();

                    datetimeExpression = datetimeExpression
                        .And(tsk =>
                            (tsk.DueOn >= criteria.MinDateTime.Value) ||
                            (tsk.RemindOn.HasValue &&
                                tsk.RemindOn.Value >= criteria.MinDateTime.Value));

                    datetimeExpression = datetimeExpression
                            .And(tsk => (tsk.DueOn <= criteria.MaxDateTime.Value) ||
                                (tsk.RemindOn.HasValue &&
                                tsk.RemindOn.Value <= criteria.MaxDateTime.Value));

                    // The Or wraps the whole window, so a task that is due now or earlier and not
                    // completed is kept even when it falls outside the range. DateTime.Now stays
                    // inside the tree, so it is read when the query runs.
                    if (criteria.IncludeOverdue)
                    {
                        datetimeExpression = datetimeExpression.Or(
                            tsk => tsk.DueOn<= DateTime.Now && tsk.TaskStatus != (short)TaskStatusType.Completed);
                    }

                    expression = expression.And(datetimeExpression);
                }

                #endregion

                #region Employees Search

                // Tasks with no employee always pass. A non-null but empty list still adds the
                // condition, so in that case only unassigned tasks are returned.
                if (criteria.EmployeeIDs != null)
                {
                    expression =
                        expression.And(tsk => tsk.EmployeeID == null || criteria.EmployeeIDs.Contains(tsk.EmployeeID.Value));
                }
                #endregion

                #region Matter ID

                if (criteria.MatterID.HasValue)
                {
                    expression = expression.And(tsk => tsk.MatterID == criteria.MatterID.Value);
                }
                #endregion

                #region Client ID

                if (criteria.ClientID.HasValue)
                {
                    expression = expression.And(tsk => tsk.ClientID == criteria.ClientID.Value);
                }
                #endregion

                #region Workflow references

                if (criteria.WorkflowRequestID.HasValue)
                {
                    expression = expression.And(tsk => tsk.WorkflowTaskID == criteria.WorkflowRequestID.Value);
                }

                #endregion

                #region Added to task status search (150938)
                // Unlike EmployeeIDs, an empty status array adds no condition. The stored short
                // status is cast to TaskStatusType for the comparison.
                if (criteria.TaskStatusTypes != null && criteria.TaskStatusTypes.Length > 0)
                {
                    expression = expression.And(tsk => criteria.TaskStatusTypes.Contains((TaskStatusType)tsk.TaskStatus));
                }
                #endregion
            }

            return expression;
        }
    }
}
