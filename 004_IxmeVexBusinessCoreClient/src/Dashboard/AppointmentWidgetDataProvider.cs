/*
 * Builds the appointment list for the appointments dashboard widget. GetData finds the logged-on
 * user's default calendar and fetches its appointments from the start of today (UTC) to five days
 * ahead. It replaces each recurring entry with its occurrences in that window and returns the list
 * sorted by DiaryAppointmentComparer. GetSampleData returns two fixed appointments instead. Both
 * methods are async but contain no await, so they run synchronously and return an already
 * completed task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CMS.Diary.Calendar.Ui;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class AppointmentWidgetDataProvider : IDashboardDataProvider
    {
        public async Task<object> GetData(string config)
        {
            AppointmentUiController controller = new AppointmentUiController();
            // The session is looked up by its registered name, and that name must match the string
            // passed here.
            IDiaryCalendarMgmtSession service = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            int calendarID = service.GetDefaultCalendarIdForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
            List<int> calendarIDs = new List<int>() { calendarID };
            // The list is modified in place below, so it must be a list that allows RemoveAt,
            // AddRange and Sort.
            var appointments = service.GetAppointments(DateTimeUtil.StartOfUtcDay(System.DateTime.Now), System.DateTime.Now.AddDays(5), calendarIDs);
            // Recurring appointments are replaced by their occurrences within the displayed range:
            // collect the occurrences first, then remove the recurring entries from the returned list.
            var occurances = new List<IDiaryAppointment>();

            //Look for occurrences from the start of today.
            var timeInterval = new DevExpress.XtraScheduler.TimeInterval(DateTimeUtil.StartOfDay(System.DateTime.Now), System.DateTime.Now.AddDays(5));
            foreach (var entry in appointments)
            {
                // Only entries that carry a recurrence pattern are expanded; single appointments
                // stay in the list unchanged.
                if (entry.RecurrencePattern != null)
                {
                    var instances = controller.GetOccurrences(entry, timeInterval);
                    foreach(var val in instances)
                    {
                        occurances.Add(val);
                    }
                }
            }

            //Remove the recurring entries from the list.
            for(int i = appointments.Count; i > 0; i--)
            {
                // The loop walks backwards so that RemoveAt never shifts an index it has not
                // visited yet. With Count 3 it checks indexes 2, 1 and 0.
                if (appointments[i - 1].RecurrencePattern != null)
                {
                    appointments.RemoveAt(i - 1);
                }
            }

            //Add in the occurrences. 
            appointments.AddRange(occurances);
            //Sort based off the instnace values; 
            appointments.Sort(new DiaryAppointmentComparer());
            // The result holds the single appointments and the expanded occurrences together,
            // sorted by DiaryAppointmentComparer.
            return appointments;
        }

        /// <summary>
        /// The CalendarId of -1 and the start times one and three hours from now are fixed sample
        /// values, not read from any calendar.
        /// </summary>
        public async Task<object> GetSampleData(string config)
        {
            return new List<IDiaryAppointment>()
            {
                new DiaryAppointment() { StartDate = System.DateTime.Now.AddHours(1), EndDate = System.DateTime.Now.AddHours(2), CalendarId = -1, Subject = "Meeting with John Smith"} , 
                new DiaryAppointment() { StartDate = System.DateTime.Now.AddHours(3), EndDate = System.DateTime.Now.AddHours(4), CalendarId = -1, Subject = "Weekly Review"} 
            };
        }
    }
}
