/*
 * Defines an update debtor plan request on AActivityRequestInfo with
 * ActivityRequestDebtorPlanFactory and a fixed ModelId. Its full constructor passes the common
 * arguments to the base, then records the source object's ID as ClientID alongside the chosen
 * debtor plan ID.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class UpdateDebtorPlanActivityRequest : AActivityRequestInfo
    {
        public UpdateDebtorPlanActivityRequest()
        {
            dataFactory = ActivityRequestDebtorPlanFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.UpdateDebtorPlanRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public UpdateDebtorPlanActivityRequest(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId
            , IUserInfo userInfo, long? debtorPlanID)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestDebtorPlanFactory.Instance;
            // The source object's ID becomes ClientID, so sourceObject must not be null when this
            // constructor runs.
            Data = new DebtorPlanRequestData(sourceObject.ID, debtorPlanID);
        }

        public override string ModelId { get { return "c1.UpdateDebtorPlan"; } }
    }
}
