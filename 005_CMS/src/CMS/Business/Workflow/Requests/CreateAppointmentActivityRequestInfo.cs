/*
 * Packages a workflow request to create an appointment. The request id, name, workflow instance,
 * source object and user go to the base class along with the string data factory, and the message
 * text becomes the request's data payload. Each constructor also records the assembly-qualified
 * name of CreateAppointmentActivityRequestInvoker, and ModelId identifies this request kind with a
 * fixed string.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

using CMS.Business.Doc;
using CMS.Business.Workflow;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreateAppointmentActivityRequestInfo : AActivityRequestInfo
    {

        #region Constructors

        /// <summary>
        /// Sets only the invoker name; Data is left unassigned here.
        /// </summary>
        public CreateAppointmentActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreateAppointmentActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Non-broadcast form: forwards to the full constructor with AActivityV2.NO_BROADCAST and
        /// NO_BROADCAST_ID.
        /// </summary>
        public CreateAppointmentActivityRequestInfo(int requestId, string name, string message, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, name, message, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo)
        {

        }

        public CreateAppointmentActivityRequestInfo(int requestId, string name, string message, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            this.Data = message;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreateAppointmentActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.createapt"; }
        }
        #endregion
    }
}
