/*
 * Turns a time entry request into the accounting time entry prompt. The entry type is matched by
 * display name, and the billing user and matter are mapped through the integration service before
 * the prompt runs through the action catalog. A callback on the prompt target sets a local flag
 * when the user commits, and that flag becomes the request's result.
 */
using System;
using Microsoft.Practices.CompositeUI;
using CMS.Ui.Util;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Business.Workflow.Activities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.Data;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class NewTimeEntryTypeRequestInvoker : IActivityRequestInvoker
    {
        /// <summary>
        /// Opens the accounting time entry prompt filled from the request (entry type by its display
        /// name, task type, units, rate, duration, narration and file note, the billing user and the
        /// matter mapped to their accounting ids). A mandatory entry is answered only when the user
        /// commits the prompt.
        /// </summary>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            TimeEntryRequestData entry = requestInfo.Data as TimeEntryRequestData;
            if (entry == null)
                return false;

            // TimedFee is kept when no display name matches; if several match, the last one in
            // enum order wins, because the loop doesn't stop early.
            WorkItemType workItemType = WorkItemType.TimedFee;
            foreach (WorkItemType type in Enum.GetValues(typeof(WorkItemType)))
            {
                if (EnumUtils.GetDisplayName(typeof(WorkItemType), type) == entry.EntryType)
                    workItemType = type;
            }

            bool committed = false;
            // The committed flag is read right after Execute returns, so only a MarkAsComplete
            // call made during Execute affects the result.
            var target = new WorkItemEntryPromptTarget
            {
                Narration = entry.Narration,
                FileNote = entry.FileNote,
                WorkItemTypeID = (short)workItemType,
                TaskTypeID = entry.TaskType == null ? null : entry.TaskType.TaskTypeID,
                Units = entry.Units,
                Rate = entry.Rate,
                Duration = entry.Duration,
                WorkItemStatus = (short)(entry.Finalised ? WorkItemStatusType.Finalized : WorkItemStatusType.Pending),
                MarkAsComplete = () => committed = true
            };
            if (entry.BillingUserID != null)
                target.EmployeeID = IntegrationService.GetEvlaLinID("Employee", entry.BillingUserID.Value);
            // The request's own case id wins, otherwise the source object's ID is used; with
            // neither, the matter id stays unset.
            int? caseId = entry.CaseID ?? (requestInfo.SourceObject == null ? null : requestInfo.SourceObject.ID);
            if (caseId != null)
                target.MatterID = IntegrationService.GetEvlaLinID("Matter", caseId.Value);

            ActionCatalog.Execute("O:Accounting.CreateWorkItemEntryPrompt", Module.WorkItem, this, target);

            requestInfo.Result = committed;
            // A non-mandatory entry returns true even when it is not committed, while Result still
            // records false.
            return committed || !entry.Mandatory;
        }

        private IActionCatalogService ActionCatalog
        {
            get { return Module.WorkItem.Services.Get<IActionCatalogService>(); }
        }
        private IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IIntegrationService>(); }
        }
    }
}
