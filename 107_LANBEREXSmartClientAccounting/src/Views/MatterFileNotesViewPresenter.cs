/*
 * Shows the file notes of the currently selected matter and the task-type lookups for the view.
 * The matter arrives through the MatterEditMatterChanged broker event and is kept in a field, so
 * LoadFileNotes needs that event to have been received first. Each load queries AccountingService,
 * converts the results and pushes them to the view through UpdateView or UpdateLookUps.
 */
using System;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using CAB = Microsoft.Practices.CompositeUI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterFileNotesViewPresenter : BaseAccountingPresenter<IMatterFileNotesView>
    {
        private FormattedMatter matter;
        private IList<TaskType> taskTypes;

        #region Views Event

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public void LoadLookUpData()
        {
            // Task types are fetched with a default criteria object and wrapped in a BindingList
            // so the view receives a bindable list.
            taskTypes = new System.ComponentModel.BindingList<TaskType>(AccountingService.FindWorkItemTaskTypes(new WorkItemTaskTypeCriteria()));
            View.UpdateLookUps(taskTypes);
        }
        #endregion

        [CAB.EventBroker.EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender,
            EventArgs<FormattedMatter> e)
        {
            // Storing the event's matter here is what later LoadFileNotes searches use.
            matter = e.Data;
            View.UpdateView(matter);
        }

        public void LoadFileNotes(DateTime? entryDateBound1, DateTime? entryDateBound2)
        {
            // A MatterID of 0 returns early, leaving the view's current entries unchanged.
            if (matter.MatterID == 0) return;
            // Null date bounds are passed through unchanged as part of the search.
            var workItemCriteria = new WorkItemEntrySearchCriteria
            {
                MatterID = matter.MatterID,
                FileNotesOnly=true,
                EntryDateBound1=entryDateBound1,
                EntryDateBound2=entryDateBound2,
            };
            // Service results are translated to WorkItemEntry objects, then each is wrapped with
            // this presenter's WorkItem as a FormattedWorkItemEntry for display.
            IList<FormattedWorkItemEntry> allwa = EntityTranslatorService
                .Translate<IList<WorkItemEntry>>(AccountingService.FindWorkItemEntries(workItemCriteria))
                .Select(wa => new FormattedWorkItemEntry(wa, WorkItem)).ToList();
            View.UpdateView(allwa);
        }
    }

}
