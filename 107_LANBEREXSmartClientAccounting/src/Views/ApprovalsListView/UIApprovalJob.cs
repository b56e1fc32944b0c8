/*
 * Wraps an ApprovalJob in the decorator for UI use. The parameterless constructor wraps a new,
 * empty ApprovalJob.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    public class UIApprovalJob : ApprovalJobDecorator
    {
        public UIApprovalJob()
            : this(new ApprovalJob())
        {
        }

        public UIApprovalJob(ApprovalJob inner)
            : base(inner)
        {
        }
    }
}
