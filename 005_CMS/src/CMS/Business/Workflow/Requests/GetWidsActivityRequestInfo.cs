/*
 * Packages a GetWids workflow request. Its string data payload is the ID of the user passed as
 * cUserInfo, which is separate from the requesting userInfo given to the base.
 */
using System;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;


namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class GetWidsActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors

        public GetWidsActivityRequestInfo()
            : base()
        {
            // The parameterless constructor starts Data as an empty string, not unassigned.
            this.Data = string.Empty;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetWidsActivityRequestInvoker, IxvoTor";
        }

        public GetWidsActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, IUserInfo cUserInfo)
            : base(requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // cUserInfo must not be null; its ID is stored as text, so 17 becomes "17".
            this.Data = cUserInfo.ID.ToString();
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetWidsActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.getwids"; }
        }
        #endregion
    }
}
