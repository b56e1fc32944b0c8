/*
 * Serves dashboard data through IDashboardDataProvider. GetData yields an empty List<Task>, and
 * GetSampleData builds two placeholder reminders. Nothing is awaited in either method, so each
 * returned task is already complete when the call returns.
 */
using CMS.Business;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Util;
using DevExpress.Data.Async;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class GeneralReportsWidgetDataProvider : Infrastructure.Client.Interface.Dashboard.IDashboardDataProvider
    {        

        public async Task<object> GetData(string config)
        {
            return new List<Task>();
        }

        public async Task<object> GetSampleData(string config)
        {
            // Both sample reminders are Unhandled and carry the logged-on user in both user
            // arguments; one is dated a day ahead of DateTime.Now and one a day behind, so a
            // preview shows both sides of the present.
            List<ReminderInfo> result = new List<ReminderInfo>
            {
                new ReminderInfo(-1, "Review contracts", DateTime.Now.AddDays(1), string.Empty, Authentication.Instance.LoggedOnUser, Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled, null),
                new ReminderInfo(-1, "Run monthly report", DateTime.Now.AddDays(-1), string.Empty, Authentication.Instance.LoggedOnUser, Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled, null)
            };

            return result;
        }
    }
}
