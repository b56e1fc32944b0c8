/*
 * Lets the user pick entries from the selector grid and shows recorded and available time on a
 * scheduler form. Selection is committed by the select button or by double-clicking a row; both
 * read the selected rows and raise ItemSelectionCommit. UpdateTimeScheduler turns recorded work
 * items and available time entries into one appointment list and passes it, the date range and
 * this view to the scheduler form. ShowNewTimeEntry opens the entry prompt through the presenter's
 * action catalog, and RefreshData hands reloading to the presenter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.WebService.ServiceContracts;

using SelbeRa.Accounting.Resources;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Columns.Serializing;

using LANBEREX.SmartClient.Infrastructure.Library;
using System.Linq;
using LANBEREX.Accounting.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using DevExpress.XtraGrid.Print;
using AutoMapper;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraCharts;
using DevExpress.XtraScheduler;

using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView
    {
        void selectButton_Click(object sender, EventArgs e)
        {
            // GetSelectedRows gives row handles, and GetRow maps each handle to its bound data
            // object, so the event carries data items rather than handles.
            object[] items = entryListSelectorGridView.GetSelectedRows().Select(handle => entryListSelectorGridView.GetRow(handle)).ToArray();
            this.OnItemSelectionCommit(new SelectEventArgs(items ?? new object[0]));
        }

        /// <summary>
        /// Raises ItemSelectionCommit only when a handler is attached; with no subscribers the
        /// selection is dropped.
        /// </summary>
        protected virtual void OnItemSelectionCommit(SelectEventArgs e)
        {
            if (ItemSelectionCommit != null)
                ItemSelectionCommit(this, e);
        }

        private void entryListSelectorGridView_DoubleClick(object sender, EventArgs e)
        {
            // The mouse position is converted to the grid control's client coordinates so that
            // CalcHitInfo can tell what lies under the cursor.
            var hi = entryListSelectorGridView.CalcHitInfo(entryListDataGridControl.PointToClient(Control.MousePosition));
            // Only clicks on a row, a row cell or a row indicator commit; double-clicks on headers
            // or empty space do nothing.
            if (hi.InRow && (hi.HitTest == GridHitTest.Row || hi.HitTest == GridHitTest.RowCell || hi.HitTest == GridHitTest.RowIndicator))
            {
                object[] items = entryListSelectorGridView.GetSelectedRows().Select(handle => entryListSelectorGridView.GetRow(handle)).ToArray();
                OnItemSelectionCommit(new SelectEventArgs(items ?? new object[0]));
            }
        }

        #region Time Schedule
        public void UpdateTimeScheduler()
        {
            if (RecordedTimeSchedulerForm != null)
            {
                List<AppointmentItem> appointmentItems = new List<AppointmentItem>();

                // A null workItems yields an empty list, so the AddRange below always has a list
                // to add to.
                appointmentItems = workItems?.Select(x => new AppointmentItem
                {
                    Duration = x.Duration,
                    Start = x.StartTime,
                    Subject = x.EmployeeName,                    
                    TaskTypeName = x.TaskType?.TaskTypeName,                    
                    Narration = x.Title
                }).ToList() ?? new List<AppointmentItem>();
                

                // The single-argument TimeSpan constructor reads x.Duration as ticks, and each
                // entry's Subject is fetched from the presenter by employee ID.
                var availableItems = AvailableTimeEntries?.Select(x => 
                new AppointmentItem
                {
                    Duration = new TimeSpan(x.Duration),
                    Start = x.Date,
                    Subject = _presenter.GetEmployeeByID(x.EmployeeID).FullName,                    
                    IsAvailableAppointmentItem=true,
                    MatterID = x.MatterID,
                    MatterName = x.MatterName,
                    MatterReference = x.MatterReference,
                    TimeSheetInfoOject=x.TimeSheetInfoObject,
                })?.ToList();

                // AvailableTimeEntries may be null, and then only recorded items are shown.
                if (availableItems != null)
                    appointmentItems.AddRange(availableItems);

                RecordedTimeSchedulerForm.AppointmentItems = appointmentItems;
                RecordedTimeSchedulerForm.LoadData(appointmentItems, CurrentAvailableTimeSource);
                RecordedTimeSchedulerForm.SchedulerDateUpdated(MinDate, MaxDate);
                // Gives the form a reference back to this view through its IAvailableTimeEntryView
                // role.
                RecordedTimeSchedulerForm.AvailableTimeEntryView = this;
            }
        }
        #endregion

        public void ShowNewTimeEntry(object targetItem, long? entryID)
        {
            // targetItem must be a WorkItemEntryPromptTarget, because the cast result is used
            // below without a null check.
            var currentTargetItem = targetItem as WorkItemEntryPromptTarget;
            var workItem = _presenter.GetConvertedWorkItemEntryByID(entryID);
            // A work item with no Units sets the prompt's Units to 0.
            currentTargetItem.Units = workItem.Units.HasValue ? workItem.Units.Value : 0;
            _presenter.ActionCatalog.Execute("O:Accounting.CreateWorkItemEntryPrompt", _presenter.WorkItem, this, currentTargetItem);            
        }

        public void RefreshData()
        {
            _presenter.RefreshData();
        }
    }
}
