/*
 * Contract for a ribbon tab page listing a matter's work-item entries. The matter, the entries and
 * the task-type lookup are each supplied by a separate call.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterFileNotesView : IRibbonTabPageView
    {
        void UpdateView(IList<FormattedWorkItemEntry> workItemEntries);
        void UpdateLookUps(IList<TaskType> taskTypes);
        void UpdateView(FormattedMatter matter);
    }
}
