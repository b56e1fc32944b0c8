/*
 * Loads a page of approval tasks on a background thread, wraps each in a UIApprovalTask, fills in
 * a missing approver name, and then passes the list to the view. Names come from a dictionary of
 * all security entities built once per load, or from the accounting service when the step is not a
 * user-or-group assignment. The presenter also opens a task's subject through a controller matched
 * on subject type, and approves tasks by sending one update per task.
 */
using SelbeRa.SmartClient.Accounting.Interface.Services;
using Microsoft.Practices.CompositeUI;
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using System.Threading.Tasks;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using Employee = LANBEREX.Infrastructure.Domain.Employee;
using LANBEREX.Accounting.Interface.Constants;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    public class ApprovalListViewPresenter : BaseAccountingPresenter<IApprovalListView>
    {
        #region Service Dependency

        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        public async Task LoadData(ApprovalSearchCriteria criteria, PageInfo pageInfo)
        {
            ApprovalTaskCriteria serviceCriteria = criteria.GetServiceCriteria();

            // When no paging is given, the first page of 200 rows is requested, starting at 0.
            if (pageInfo == null) pageInfo = new PageInfo(0, 200);

            // The service calls run inside Task.Run, so the caller is not blocked while they
            // complete. The view is updated only after the await returns.
            PagedList<UIApprovalTask> result = await Task.Run(() =>
            {
                PagedList<UIApprovalTask> uiresult = PagedListBuilder.Build(
                AccountingService.FindApprovalTasks(serviceCriteria, pageInfo),
                           task => new UIApprovalTask(EntityTranslatorService.Translate<ApprovalTask>(task)));

                // All security entities are fetched once per load, not once per task, and keyed by
                // SecurityGuid. ToDictionary throws if two entities share a guid.
                var allSecurityEntities = ProfileService.FindSecurityEntities(new SecurityEntityCriteria())
                                                .Select(se => new UISecurityEntity(EntityTranslatorService.Translate<ISecurityEntity>(se)))
                                                .ToDictionary(se => se.SecurityGuid);

                foreach (var task in uiresult)
                {
                    // Only tasks with no approver object or no approver name are resolved. Any
                    // other task keeps the name it was built with.
                    if (task.Approver == null || string.IsNullOrEmpty(task.ApproverName))
                    {
                        if (task.Inner.ApprovalStep.AssigneeType == (short)ApprovalAssigneeType.UserOrGroup)
                        {
                            if (task.Inner.ApprovalStep.AssigneeSID != null)
                            {
                                // TryGetValue leaves securityEntity null when the SID is not in
                                // the dictionary.
                                allSecurityEntities.TryGetValue(task.Inner.ApprovalStep.AssigneeSID.Value, out var securityEntity);
                                if (securityEntity != null)
                                {
                                    // A User is resolved to its employee's SortName. Any other
                                    // entity is cast to Group and its group name is used.
                                    if (securityEntity.Inner is User)
                                    {
                                        var e = ModuleServices.GetEmployeeByUserID(((User)securityEntity.Inner).UserID);
                                        task.ApproverName = e?.SortName;
                                    }
                                    else
                                    { task.ApproverName = ((Group)securityEntity.Inner).GroupName; }
                                }
                                // Once a UserOrGroup step has a SID, the fallback below is
                                // skipped. The name stays null if the SID was not found.
                                continue;
                            }
                        }


                        // Reached for steps that are not UserOrGroup, or that have no SID. The
                        // assignee is looked up from the job's subject type and subject ID.
                        var approver = AccountingService.GetAssignee(task.ApprovalJob.SubjectType, task.ApprovalJob.SubjectID, (ApprovalAssigneeType)task.Inner.ApprovalStep.AssigneeType);
                        if (approver != null)
                        {
                            task.ApproverName = ModuleServices.GetEmployeeByID(approver.EmployeeID)?.SortName;

                        }
                    }

                }

                return uiresult;
            });

            View.OnUpdateData(result);
        }

        #endregion

        #region UI functions

        public override void OnViewReady()
        {
            base.OnViewReady();
            
        }

        /// <summary>
        /// Uses the first controller in the root work item whose SubjectType matches the task's
        /// job. If none matches, the method does nothing. SubjectID.Value throws if the task has no
        /// subject ID.
        /// </summary>
        public void ViewApprovalTask(UIApprovalTask task)
        {

            IApprovableUIController controller = WorkItem.RootWorkItem.Items
                                                   .FindByType<IApprovableUIController>()
                                                   .Where(c => c.SubjectType == task.ApprovalJob.SubjectType)
                                                   .FirstOrDefault();
            if (controller == null) return;
            controller.ViewApprovable(task.SubjectID.Value);
        }

        /// <summary>
        /// Sends one Approve update per task, in array order. If a call throws, the exception
        /// surfaces through the awaited task, and the remaining tasks are not sent.
        /// </summary>
        public async Task Approve(UIApprovalTask[] tasks)
        {
            await Task.Run(() =>
            {
                foreach (UIApprovalTask task in tasks)
                {
                    AccountingService.UpdateApprovalJob(new ApprovalJobUpdateAggregate()
                    {
                        Action = ApprovalUpdateType.Approve,
                        ApprovalTaskID = task.ApprovalTaskID,
                        RequestedBy = task.RequestedBy
                    });
                }
            });
        }
        #endregion
    }
    
}
