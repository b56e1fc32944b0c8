/*
 * Bridges floating time prompts to the accounts module. GetTaskTypeNames lists the task types
 * whose item type is null, 0 or 2. Launch builds a work-item prompt target from the add-in's
 * properties on a background task. It then fires the global CreateNewFloatingWorkItem event with
 * that target, so the call returns before the prompt is raised.
 */
using LANBEREX.SmartClient.Accounting.Interface.Services;
using CMS.Business.Plugin;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IxmeVex.Jalravel.Service.Plugin
{
    /// <summary>
    /// This is the plugin responsible for handling features of floating correspondence within the Accounts Prompt
    /// </summary>
    public class AccountsTimeEntryFloatingPrompt : IAccountsTimeEntryFloatingPrompt
    {
        public IAccountingClientService AccountingClientServices => CMS.EvlaLin.UI.Module.WorkItem.Services.Get<IAccountingClientService>();

        public IIntegrationService IntegrationService => CMS.EvlaLin.UI.Module.WorkItem.Services.Get<IIntegrationService>();

        public List<string> GetTaskTypeNames()
        {
            return AccountingClientServices
                .FindTaskTypes()
                .Where(tt => tt.ItemType == null || tt.ItemType == 0 || tt.ItemType == 2)
                .ToList()
                .Select(s => s.TaskTypeName)
                .ToList();
        }
        public void Launch(ValvaTor.AddinCostObject properties)
        {

            // The task is not awaited, so an exception inside it does not reach the caller of
            // Launch.
            Task.Run((Action)(
            () =>
             {
                 var target = new SelbeRa.SmartClient.Accounting.Interface.Data.WorkItemEntryPromptTarget();

                 target.Duration = properties.OpenedDuration;

                 // An explicit matter takes precedence; otherwise the matter comes from the
                 // document's InfoId, and an InfoId of -1 leaves MatterID unset.
                 if (properties.MatterID != null)
                     target.MatterID = IntegrationService.GetEvlaLinID("Matter", properties.MatterID.Value);

                 else if (properties.DocumentID != null)
                 {
                     var docInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(properties.DocumentID.Value);
                     if (docInfo.InfoId != -1)
                         target.MatterID = IntegrationService.GetEvlaLinID("Matter", docInfo.InfoId);
                 }

                 target.Narration = properties.Narration;

                 if (properties.TaskTypeName != null)
                 {
                     // The task type is matched by exact name, and an unknown name leaves
                     // TaskTypeID unset rather than failing.
                     var type = AccountingClientServices
                        .FindTaskTypes()
                        .Where(tt => tt.TaskTypeName == properties.TaskTypeName)
                        .FirstOrDefault();

                     if (type != null)
                         target.TaskTypeID = type.TaskTypeID;
                 }

                 // The event is fired on the root work item's topic with global scope, so
                 // subscribers outside this module also receive it.
                 CMS.EvlaLin.UI.Module.WorkItem.RootWorkItem.EventTopics["event://LANBEREX/Accounting/CreateNewFloatingWorkItem"].Fire(this, new SelbeRa.SmartClient.Accounting.Interface.Events.WorkItemEntryPromptTargetEventArgs(target), CMS.EvlaLin.UI.Module.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);

             } )
            );
        }
    }
}
