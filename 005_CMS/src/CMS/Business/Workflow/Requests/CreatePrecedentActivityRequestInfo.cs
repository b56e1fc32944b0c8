/*
 * Builds a workflow request for creating documents from one or more precedents. The precedent ids,
 * a document status, a mandatory flag, a folder hint, and checked-out and open flags are held in a
 * PrecedentActivityRequestData payload. Every argument-taking constructor ends in the
 * thirteen-parameter one, which fills the payload. Where a value is not given, the shorter
 * overloads supply NO_BROADCAST values, a one-element id list for a single precedent, an empty
 * folder, and true for mandatory, checked-out and open.
 */
using System;

using CMS.Business.User;
using CMS.Ui.Workflow.Activities;
using CMS.Business.DataDriven;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreatePrecedentActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors
        /// <summary>
        /// Sets the precedent factory and invoker name only; no payload is created, so Data stays
        /// unassigned.
        /// </summary>
        public CreatePrecedentActivityRequestInfo()
            : base()
        {
            this.DataFactory = ActivityRequestDataPrecedentFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreatePrecedentActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// A single precedentId is wrapped in a new one-element list, so 42 is stored as
        /// PrecedentIds [42].
        /// </summary>
        public CreatePrecedentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, int precedentId, DocumentStatusAttribute status)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, new List<int> { precedentId }, status, true, string.Empty, true, true) // defaults to mandatory with no folder
        {

        }

        public CreatePrecedentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, int precedentId, DocumentStatusAttribute status)
            : this(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, new List<int> { precedentId }, status, true, string.Empty, true, true) // defaults to mandatory with no folder
        {

        }

        public CreatePrecedentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, List<int> precedentIds, DocumentStatusAttribute status, bool mandatory)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, precedentIds, status, mandatory, string.Empty, true, true)
        {

        }

        public CreatePrecedentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, List<int> precedentIds, DocumentStatusAttribute status, bool mandatory, string folder)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, precedentIds, status, mandatory, folder, true, true)
        {

        }

        public CreatePrecedentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, List<int> precedentIds, DocumentStatusAttribute status, bool mandatory, string folder, bool checkedOut, bool open)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataPrecedentFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreatePrecedentActivityRequestInvoker, IxvoTor";
            var data = new PrecedentActivityRequestData();
            data.PrecedentIds = precedentIds;
            // Only the numeric StatusId of the status attribute is kept in the payload; status
            // must not be null or this line throws.
            data.Status = status.StatusId;
            data.Mandatory = mandatory;
            // The folder argument is stored as Hint; the shorter overloads pass an empty string
            // when no folder is given.
            data.Hint = folder;
            // CheckedOut and Open are fixed to true by every overload except this full one.
            data.CheckedOut = checkedOut;
            data.Open = open;
            this.Data = data;
        }

        #endregion

        #region Properties
        public override string ModelId
        {
            get { return "oe.precedentrequest"; }
        }
        #endregion

    }
}
