/*
 * Builds a workflow request to create documents from precedents and print them. It uses the same
 * PrecedentActivityRequestData payload and ActivityRequestDataPrecedentFactory as the plain
 * precedent request, but names CreatePrecedentAndPrintActivityRequestInvoker. Its two
 * argument-taking constructors each fill the payload themselves rather than chaining, and both
 * require the broadcast arguments.
 */
using System;

using CMS.Business.User;
using CMS.Ui.Workflow.Activities;
using CMS.Business.DataDriven;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreatePrecedentAndPrintActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors
        /// <summary>
        /// Sets the factory and invoker name with no payload.
        /// </summary>
        public CreatePrecedentAndPrintActivityRequestInfo()
            : base()
        {
            this.DataFactory = ActivityRequestDataPrecedentFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreatePrecedentAndPrintActivityRequestInvoker, IxvoTor";
        }

        public CreatePrecedentAndPrintActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, int precedentId, DocumentStatusAttribute status)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataPrecedentFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreatePrecedentAndPrintActivityRequestInvoker, IxvoTor";
            // The single precedentId is put into a new one-element list, and the payload is fixed
            // to mandatory with an empty folder hint.
            List<int> precedentIds = new List<int>();
            precedentIds.Add(precedentId);
            var data = new PrecedentActivityRequestData();
            data.PrecedentIds = precedentIds;
            data.Status = status.StatusId;
            data.Mandatory = true;
            data.Hint = String.Empty;
            this.Data = data;
        }

        /// <summary>
        /// Neither constructor assigns CheckedOut or Open, so those fields keep whatever initial
        /// values PrecedentActivityRequestData gives them.
        /// </summary>
        public CreatePrecedentAndPrintActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, List<int> precedentIds, DocumentStatusAttribute status, bool mandatory, string folder)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataPrecedentFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreatePrecedentAndPrintActivityRequestInvoker, IxvoTor";
            var data = new PrecedentActivityRequestData();
            data.PrecedentIds = precedentIds;
            // Only StatusId is stored, so status must not be null.
            data.Status = status.StatusId;
            data.Mandatory = mandatory;
            data.Hint = folder;
            this.Data = data;
        }

        #endregion

        #region Properties
        public override string ModelId
        {
            get { return "oe.precedentandprintrequest"; }
        }
        #endregion

    }
}
