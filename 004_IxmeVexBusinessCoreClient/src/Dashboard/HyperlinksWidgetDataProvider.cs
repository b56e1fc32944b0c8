/*
 * Dashboard provider whose GetData always hands back an empty List<Task> and whose GetSampleData
 * returns the same two placeholder reminders as the other sample providers. With no await inside,
 * both tasks finish synchronously.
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
    public class HyperlinksWidgetDataProvider : Infrastructure.Client.Interface.Dashboard.IDashboardDataProvider
    {        

        public async Task<object> GetData(string config)
        {
            return new List<Task>();
        }

        public async Task<object> GetSampleData(string config)
        {
            // Each reminder is Unhandled and uses the logged-on user twice; the dates sit one day
            // after and one day before the current time.
            List<ReminderInfo> result = new List<ReminderInfo>
            {
                new ReminderInfo(-1, "Review contracts", DateTime.Now.AddDays(1), string.Empty, Authentication.Instance.LoggedOnUser, Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled, null),
                new ReminderInfo(-1, "Run monthly report", DateTime.Now.AddDays(-1), string.Empty, Authentication.Instance.LoggedOnUser, Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled, null)
            };

            return result;
        }
    }
}
