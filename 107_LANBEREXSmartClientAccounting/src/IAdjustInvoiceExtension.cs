/*
 * Contract for a pluggable tab on the invoice adjustment view: it builds an XtraTabPage from the
 * presenter and view, and has activation and invoice-loaded hooks.
 */
using LANBEREX.SmartClient.Accounting.Views;
using DevExpress.XtraTab;

namespace LANBEREX.SmartClient.Accounting
{
    public interface IAdjustInvoiceExtension
    {
		string Name { get; }

        XtraTabPage GetControl(AdjustInvoiceViewPresenter presenter, AdjustInvoiceView view);

        void Activate();

        void InvoiceLoaded();        
    }
}
