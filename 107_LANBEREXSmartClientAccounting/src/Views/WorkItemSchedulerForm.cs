/*
 * Lists appointment items in a details list view, one row each, filtered to a date range and
 * sorted by start, and turns a double-clicked item of available time into a time entry. LoadData
 * supplies the items and the converting source, SchedulerDateUpdated sets the range, and both
 * redraw through ShowItems, which keeps each row's item in its Tag. The double-click handler reads
 * that Tag back, has the source convert the entry and hands the resulting id to
 * AvailableTimeEntryView, so nothing happens until that view is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface.Data;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Time schedule of the time entry screen: the recorded entries and the still-available time of the
    /// list view's dates, one row each, by start. Double-clicking available time converts it through its
    /// source into a time entry and opens that entry's prompt on the list view.
    /// </summary>
    public class WorkItemSchedulerForm : UserControl
    {
        /// <summary>Set when the schedule shows recorded time.</summary>
        public bool _IsRecordedTime;
        /// <summary>
        /// Full-row selection lets a click anywhere on a row select it, which the double-click
        /// handler relies on to find the row's item.
        /// </summary>
        private readonly ListView appointmentListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private IAvailableTimeSource availableTimeSource;
        /// <summary>
        /// Either bound may be null, which leaves that side of the range open.
        /// </summary>
        private DateTime? minDate, maxDate;

        public WorkItemSchedulerForm()
        {
            foreach (string column in new[] { "Start", "Duration", "Subject", "Matter", "Task Type", "Narration" })
                appointmentListView.Columns.Add(column, 120);
            appointmentListView.DoubleClick += AppointmentListView_DoubleClick;
            Controls.Add(appointmentListView);
        }

        public List<AppointmentItem> AppointmentItems { get; set; }

        /// <summary>The view that shows the entry made from available time.</summary>
        public IAvailableTimeEntryView AvailableTimeEntryView { get; set; }

        public void LoadData(List<AppointmentItem> appointmentItems, IAvailableTimeSource timeSource)
        {
            AppointmentItems = appointmentItems;
            availableTimeSource = timeSource;
            ShowItems();
        }

        public void SchedulerDateUpdated(DateTime? min, DateTime? max)
        {
            minDate = min;
            maxDate = max;
            ShowItems();
        }

        private void ShowItems()
        {
            appointmentListView.Items.Clear();
            // Only the date parts are compared and both ends are inclusive: with a max at 09:00,
            // an item at 23:00 the same day is still shown. A null list shows nothing.
            foreach (AppointmentItem item in (AppointmentItems ?? new List<AppointmentItem>())
                .Where(a => (minDate == null || a.Start.Date >= minDate.Value.Date) && (maxDate == null || a.Start.Date <= maxDate.Value.Date))
                .OrderBy(a => a.Start))
            {
                // Cells follow the column order set in the constructor; the Matter cell is filled
                // only for available time, and a null duration leaves its cell empty.
                appointmentListView.Items.Add(new ListViewItem(new[] { item.Start.ToString("g"), item.Duration?.ToString(), item.Subject,
                    item.IsAvailableAppointmentItem ? item.MatterReference + " " + item.MatterName : null, item.TaskTypeName, item.Narration }) { Tag = item });
            }
        }

        private void AppointmentListView_DoubleClick(object sender, EventArgs e)
        {
            // Anything but exactly one selected row yields no item.
            AppointmentItem item = appointmentListView.SelectedItems.Count == 1 ? (AppointmentItem)appointmentListView.SelectedItems[0].Tag : null;
            if (item == null || !item.IsAvailableAppointmentItem || availableTimeSource == null || AvailableTimeEntryView == null)
                return;
            // A missing duration becomes zero ticks; the entry carries the item's start, matter
            // and time sheet object.
            IAvailableTimeEntry entry = new AvailableTimeEntry
            {
                Date = item.Start,
                Duration = item.Duration?.Ticks ?? 0,
                MatterID = item.MatterID,
                MatterName = item.MatterName,
                MatterReference = item.MatterReference,
                TimeSheetInfoObject = item.TimeSheetInfoOject
            };
            long? entryID = availableTimeSource.ConvertTimeEntry(entry);
            AvailableTimeEntryView.ShowNewTimeEntry(new WorkItemEntryPromptTarget { MatterID = item.MatterID, Duration = item.Duration }, entryID);
            AvailableTimeEntryView.RefreshData();
        }
    }
}
