/*
 * A workflow activity request: the workflow instance and source object it comes from, its user, a
 * data payload with the factory that serialises it, a result, and broadcast settings.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Workflow.Requests
{
    public interface IActivityRequestInfo : IInfo
    {
        Guid WorkflowInstanceId { get; set; }
        IDDInfoDescriptor SourceObject { get; set; }
        IUserInfo User { get; set; }
        object Data { get; set; }
        string ActivityRequestInvokerClassname { get; }
        object Result { get; set; }
        /// <summary>
        /// It is typed IComparable, so any comparable value can serve as a queue name.
        /// </summary>
        IComparable QueueName { get; }
        IActivityRequestDataFactory DataFactory { get; }
        bool Broadcast { get; set; }
        int BroadcastId { get; set; }
    }
}
