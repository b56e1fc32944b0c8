/*
 * Fetches the logged-on user's Unhandled reminders and orders them with ReminderComparer for the
 * dashboard. GetSampleData instead returns two fixed reminders dated around now for previews. Both
 * methods return a List<ReminderInfo>, the type that TaskWidget.SetData casts to.
 */
using CMS.Business;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Util;
using DevExpress.Data.Async;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class TaskWidgetDataProvider : Infrastructure.Client.Interface.Dashboard.IDashboardDataProvider
    {        

        public async Task<object> GetData(string config)
        {
            // The result of GetAllReminders goes through IteratorUtil.GetAllAndRelease to give an
            // ArrayList, which Sort then reorders in place.
            ArrayList reminders = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled));
            reminders.Sort(new ReminderComparer());

            // Cast throws InvalidCastException if any element is not a ReminderInfo; ToList copies
            // the sorted order into a new list.
            return reminders.Cast<ReminderInfo>().ToList();
        }

        public async Task<object> GetSampleData(string config)
        {
            List<ReminderInfo> result = new List<ReminderInfo>
            {
                new ReminderInfo(-1, "Review contracts", DateTime.Now.AddDays(1), string.Empty, Authentication.Instance.LoggedOnUser, Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled, null),
                new ReminderInfo(-1, "Run monthly report", DateTime.Now.AddDays(-1), string.Empty, Authentication.Instance.LoggedOnUser, Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled, null)
            };

            return result;
        }
    }
}
