/*
 * Builds a workflow request to update data-driven attributes. It flattens a
 * BranchAttributeCollection into a StringListActivityRequestData payload, which is read and
 * written through ActivityRequestDataStringListFactory. The shorter constructor fills in the
 * no-broadcast constants and forwards to the full one, which copies the attribute values and the
 * mandatory flag.
 */
using System;

using CMS.Business.User;
using CMS.Ui.Workflow.Activities;
using CMS.Business.DataDriven;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DataDrivenUpdateActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors
        /// <summary>
        /// Sets the string-list factory and invoker name; no payload is built.
        /// </summary>
        public DataDrivenUpdateActivityRequestInfo()
            : base()
        {
            this.DataFactory = ActivityRequestDataStringListFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DataDrivenUpdateActivityRequestInvoker, IxvoTor";
        }

        public DataDrivenUpdateActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, BranchAttributeCollection attributes, bool mandatory)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, attributes, mandatory)
        {
        }

        public DataDrivenUpdateActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, BranchAttributeCollection attributes, bool mandatory)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringListFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DataDrivenUpdateActivityRequestInvoker, IxvoTor";
            StringListActivityRequestData data = new StringListActivityRequestData();
            // A null collection is accepted: the copy loop is skipped and only the mandatory flag
            // is set.
            if (attributes != null)
            {
                // Only each BranchAttribute's Attribute value is kept, in collection order with
                // duplicates preserved; for attributes A, B, A the list receives A, B, A.
                foreach (BranchAttribute att in attributes.Collection)
                {
                    data.List.Add(att.Attribute);
                }
            }
            data.Mandatory = mandatory;

            this.Data = data;
        }

        #endregion

        #region Properties
        public override string ModelId
        {
            get { return "oe.updateactivity"; }
        }
        #endregion

    }
}
