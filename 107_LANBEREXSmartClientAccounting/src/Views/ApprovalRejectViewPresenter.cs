using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Rejects the approval view's tasks through the accounting service, one update a task.
    /// </summary>
    public class ApprovalRejectViewPresenter : BaseAccountingPresenter<ApprovalRejectView>
    {
        public void Reject(long[] approvalTaskIDs, string reason)
        {
            foreach (long approvalTaskID in approvalTaskIDs)
            {
                AccountingService.UpdateApprovalJob(new ApprovalJobUpdateAggregate
                {
                    Action = ApprovalUpdateType.Reject,
                    ApprovalTaskID = approvalTaskID,
                    Reason = reason
                });
            }
        }

        public void Close()
        {
            CloseView();
        }
    }
}
