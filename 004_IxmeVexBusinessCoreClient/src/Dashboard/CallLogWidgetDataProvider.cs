/*
 * Supplies the call log list for the call logs dashboard widget. GetData fetches every NotTaken
 * call log for the logged-on user and copies them into a List<CallLogInfo>. GetSampleData builds
 * two NotTaken phone entries dated one and two days ago. Both methods run synchronously despite
 * being marked async.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CMS.Business.CallLog;
using CMS.Business.Util;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class CallLogWidgetDataProvider : IDashboardDataProvider
    {
        public async Task<object> GetData(string config)
        {
            var service = SessionResolver.Resolve<CallLogMgmtSession>("CallLogMgmtSession");
            // Only logs with status NotTaken are requested, and only for the logged-on user.
            var logs =service.GetAllCallLogs(CMS.Ui.Util.Authentication.Instance.LoggedOnUser, CallLogStatus.NotTaken);
            // Cast<CallLogInfo> throws InvalidCastException if any collected item is not a
            // CallLogInfo.
            return IteratorUtil.GetAllAndRelease(logs).Cast<CallLogInfo>().ToList();
        }

        public async Task<object> GetSampleData(string config)
        {
            // The sample entries use -1 as their ID, use the logged-on user in both user
            // arguments, and use zero and empty strings for the remaining fields.
            return new List<CallLogInfo>() { 
                    new CallLogInfo(-1, "Call Roger Bannister", DateTime.Now.AddDays(-1), string.Empty, CMS.Ui.Util.Authentication.Instance.LoggedOnUser, CMS.Ui.Util.Authentication.Instance.LoggedOnUser, null, CallLogStatus.NotTaken, CallLogType.Phone, string.Empty, 0),
                    new CallLogInfo(-1, "Call Steve Cram", DateTime.Now.AddDays(-2), string.Empty, CMS.Ui.Util.Authentication.Instance.LoggedOnUser, CMS.Ui.Util.Authentication.Instance.LoggedOnUser, null, CallLogStatus.NotTaken, CallLogType.Phone, string.Empty, 0) 
            };
        }
    }
}
