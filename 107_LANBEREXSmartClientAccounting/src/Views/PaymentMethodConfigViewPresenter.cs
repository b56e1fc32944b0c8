/*
 * Ties PaymentMethodConfigView to its generic base and adds no members; the view uses its
 * MessageBoxService.
 */
using System.Windows.Forms;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PaymentMethodConfigViewPresenter : BaseAccountingPresenter<PaymentMethodConfigView>
    {
    }
}
