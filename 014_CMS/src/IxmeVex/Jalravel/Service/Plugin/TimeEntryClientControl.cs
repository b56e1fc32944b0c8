/*
 * Converts a timesheet entry into an accounts work-item prompt and runs the
 * CreateWorkItemEntryPrompt catalog action on the module's work item. The entry type text is
 * parsed into a WorkItemType, and rate and units are copied only when present. The user and case
 * IDs are mapped to accounts employee and matter IDs. Failures are logged and rethrown, so a
 * return of true means the action was dispatched.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using CMS.Business.Plugin;
using CMS.Business.Util;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Jalravel.Interface.Services;
using System;

namespace IxmeVex.Jalravel.Service.Plugin
{
    [SmartPart]
    public class TimeEntryClientControl : IAccountsTimeEntryClientControl
    {
        public bool Prompt(TimesheetEntryAggregate entry)
        {
            try
            {

                // TimedFee is the default. It is used when EntryType is blank, and also when
                // TryParse fails, because TryParse writes default(T) to the out value on failure.
                LANBEREX.Accounting.Interface.Constants.WorkItemType workItemType = LANBEREX.Accounting.Interface.Constants.WorkItemType.TimedFee;

                if (!string.IsNullOrWhiteSpace(entry.EntryType))
                {
                    // This overload is case-sensitive and also accepts numeric strings, so "1"
                    // maps to whichever WorkItemType value is 1.
                    Enum.TryParse<LANBEREX.Accounting.Interface.Constants.WorkItemType>(entry.EntryType, out workItemType);
                }
                var obj = new SelbeRa.SmartClient.Accounting.Interface.Data.WorkItemEntryPromptTarget
                {
                    Narration = entry.Narration,
                    FileNote = entry.FileNote,
                    WorkItemTypeID = (short)workItemType
                };

                // Rate and Units keep the target's defaults when the entry has no value for them.
                if (entry.Rate != null)
                    obj.Rate = entry.Rate.Value;

                if (entry.Units != null)
                    obj.Units = entry.Units.Value;

                obj.TaskTypeID = entry.TaskTypeID;

                // A user ID of -1 is skipped just like null, which leaves EmployeeID unset.
                if (entry.UserID != null && entry.UserID != -1)
                    obj.EmployeeID = IntegrationService.GetEvlaLinID("Employee", entry.UserID.Value);

                if (entry.CaseID != null)
                    obj.MatterID = IntegrationService.GetEvlaLinID("Matter", entry.CaseID.Value);

                ActionCatalog.Execute("O:Accounting.CreateWorkItemEntryPrompt", CMS.EvlaLin.UI.Module.WorkItem, this, obj);

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("TimeEntryControl::Failed to create a time entry: ", ex);
                // A bare throw keeps the original stack trace after the error is logged.
                throw;
            }
        }

        public IActionCatalogService ActionCatalog { get { return CMS.EvlaLin.UI.Module.WorkItem.Services.Get<IActionCatalogService>(); } }

        public IIntegrationService IntegrationService { get { return CMS.EvlaLin.UI.Module.WorkItem.Services.Get<IIntegrationService>(); } }
    }
}
