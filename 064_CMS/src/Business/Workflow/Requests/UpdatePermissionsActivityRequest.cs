/*
 * Defines a permissions update request on AActivityRequestInfo, using
 * ActivityRequestPermissionsFactory and a fixed ModelId. The full constructor forwards the common
 * request arguments to the base. It then wraps the chosen security entity, the add-or-remove
 * action and the activity details in a PermissionsRequestData.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class UpdatePermissionsActivityRequest : AActivityRequestInfo
    {
        public UpdatePermissionsActivityRequest()
        {
            dataFactory = ActivityRequestPermissionsFactory.Instance;
            // Assembly-qualified invoker type name; only this parameterless constructor sets it in
            // this class.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.UpdatePermissionsRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

		public UpdatePermissionsActivityRequest(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId
            , IUserInfo userInfo, SecurityEntityWorkflowAggregate selectSecurityEntity, TypeOfAction addOrRemove, ActivityDetails details)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestPermissionsFactory.Instance;
            Data = new PermissionsRequestData(selectSecurityEntity, addOrRemove, details);
        }

        public override string ModelId { get { return "c1.UpdatePermissions"; } }
    }
}
