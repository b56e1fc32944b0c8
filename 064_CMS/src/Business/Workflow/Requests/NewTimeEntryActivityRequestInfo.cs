/*
 * Sets up a new time entry activity request, and both constructors choose
 * ActivityRequestTimeEntryFactory. The full constructor forwards the common request arguments to
 * the base, then stores the time entry values in a TimeEntryRequestData.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class NewTimeEntryActivityRequestInfo : AActivityRequestInfo
    {
        public NewTimeEntryActivityRequestInfo()
        {
            dataFactory = ActivityRequestTimeEntryFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.NewTimeEntryTypeRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public NewTimeEntryActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, 
            int broadcastId, IUserInfo userInfo, string narration, string fileNote, 
            string entryType, bool finalised, TaskTypeAggregate taskType, int units, System.TimeSpan duration, decimal? rate, bool mandatory)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestTimeEntryFactory.Instance;
            // Every argument is copied in, so a null narration or rate replaces the constructor's
            // defaults, while BillingUserID and CaseID stay null.
            Data = new TimeEntryRequestData(narration, fileNote, entryType, finalised, taskType, units, duration, rate, mandatory);
        }

        public override string ModelId { get { return "c1.newtimeentry"; } }
    }
}
