using LANBEREX.SmartClient.Accounting.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// The invoice list that barrister mode shows (Manage Invoices and the matter's Invoices tab), in its plainest
    /// form: the accounting invoice list.
    /// </summary>
    [SmartPart]
    public class BarristerInvoiceListView : InvoiceListView
    {
    }
}
