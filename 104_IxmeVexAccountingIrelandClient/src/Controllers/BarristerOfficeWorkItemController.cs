/*
 * Overrides the office receipt view factory of OfficeWorkItemController so office receipts use a
 * BarristerOfficeReceiptView.
 */
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.Views;
using IxmeVex.Accounting.Ireland.Client.Views;

namespace IxmeVex.Accounting.Ireland.Client.Controllers
{
    public class BarristerOfficeWorkItemController : OfficeWorkItemController
    {
        protected override OfficeReceiptView MakeOfficeReceiptView()
        {
            return new BarristerOfficeReceiptView();
        }
    }
}
