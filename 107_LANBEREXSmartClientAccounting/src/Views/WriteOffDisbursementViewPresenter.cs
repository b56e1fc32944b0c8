using System;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Writes off the view's disbursement through the accounting service.
    /// </summary>
    public class WriteOffDisbursementViewPresenter : BaseAccountingPresenter<WriteOffDisbursementView>
    {
        public void WriteOff(DateTime entryDate, long disbursementId, string reason)
        {
            AccountingService.WriteOffDisbursement(entryDate, disbursementId, reason);
        }

        public void Close()
        {
            CloseView();
        }
    }
}
