/*
 * Packages a workflow request to get feedback from a user, with no payload of its own. Both
 * constructors set only the invoker name. The argument-taking one passes identity, source object
 * and user to the base overload without broadcast arguments, along with the string data factory.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class GetFeedbackFromUserActivityRequestInfo : AActivityRequestInfo
    {

        #region Constructors

        public GetFeedbackFromUserActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetFeedbackFromUserActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Data is never assigned here.
        /// </summary>
        public GetFeedbackFromUserActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetFeedbackFromUserActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.getfeedbackfromuser"; }
        }
        #endregion
    }
}
