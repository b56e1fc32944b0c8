/*
 * Wizard page contract for finalising invoices. It receives the invoice aggregates and is told
 * when processing starts and completes, with an allowRetry flag.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IInvoiceFinalizeView :  IWizardPage
    {
        void UpdateData(IList<MatterInvoiceAggregate> invoices, bool allowRetry);
        
        void OnProcessComplete(bool allowRetry);

        void OnProcessStarted();
    }
}
