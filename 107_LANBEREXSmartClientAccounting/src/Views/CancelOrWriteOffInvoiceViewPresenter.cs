/*
 * Connects the cancel/write-off form to the accounting service: each method forwards its arguments
 * unchanged, and Close asks the base presenter to close the view. WriteOffInvoice takes the
 * invoice ID before the date, which is the reverse of CancelInvoice.
 */
using System;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Cancels or writes off the view's invoice through the accounting service.
    /// </summary>
    public class CancelOrWriteOffInvoiceViewPresenter : BaseAccountingPresenter<CancelOrWriteOffInvoiceView>
    {
        public void CancelInvoice(DateTime entryDate, long invoiceId, string reason)
        {
            AccountingService.CancelInvoice(entryDate, invoiceId, reason);
        }

        public void WriteOffInvoice(long invoiceId, DateTime entryDate, decimal amount, string reason)
        {
            AccountingService.WriteOffInvoice(invoiceId, entryDate, amount, reason);
        }

        public void Close()
        {
            CloseView();
        }
    }
}
