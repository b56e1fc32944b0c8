/*
 * Builds a workflow request to create an email, carrying the sender, recipient, subject, body and
 * attachment list in an EmailActivityRequestData payload handled by
 * ActivityRequestDataEmailFactory. The three shorter constructors funnel into the full one, which
 * fills that payload. Overloads without a subject reuse the request name as the subject and start
 * with a new empty attachment list. Overloads without broadcast arguments pass the no-broadcast
 * constants.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

using CMS.Business.Doc;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreateEmailActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors

        /// <summary>
        /// Assigns the same email data factory that the full constructor passes to the base, but
        /// builds no payload.
        /// </summary>
        public CreateEmailActivityRequestInfo()
            : base()
        {
            this.dataFactory = ActivityRequestDataEmailFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreateEmailActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// The name argument is used twice: once as the request name and again as the email
        /// subject.
        /// </summary>
        public CreateEmailActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string from, string to, string message)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, from, to, name, message, new List<IDocumentInfo>())
        {
        }

        public CreateEmailActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string from, string to, string subject, string message, List<IDocumentInfo> documents)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, from, to, subject, message, documents)
        {
        }

        /// <summary>
        /// Broadcast overload without a subject or attachments: name becomes the subject and a new
        /// empty attachment list is supplied.
        /// </summary>
        public CreateEmailActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string from, string to, string message)
            : this(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, from, to, name, message, new List<IDocumentInfo>())
        {

        }

        /// <summary>
        /// Subject is taken as given here; name only becomes the subject through the shorter
        /// overloads.
        /// </summary>
        public CreateEmailActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string from, string to, string subject, string message, List<IDocumentInfo> attachments)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataEmailFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreateEmailActivityRequestInvoker, IxvoTor";
            EmailActivityRequestData data = new EmailActivityRequestData();
            data.From = from;
            data.To = to;
            data.Subject = subject;
            data.Message = message;
            data.Attachments = attachments;

            this.Data = data;
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.createemailrequest"; }
        }

        #endregion
    }
}
