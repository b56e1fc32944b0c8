/*
 * Holds two UI entry points for the barrister accounting module, each running inside a child
 * WorkItem of the injected WorkItem. ManageInvoices checks the invoice view permission and then
 * shows an invoice list window. The work item lives only as long as that view. RecordOfficeReceipt
 * hands the receipt to a controller and picks which overload to call from whatever the action
 * target carries.
 */
using System.Drawing;

namespace IxmeVex.Accounting.Ireland.Client
{
    using System.Runtime.CompilerServices;
    using LANBEREX.Accounting.Interface.Security;
    using LANBEREX.Infrastructure.Security;
    using LANBEREX.SmartClient.Accounting;
    using LANBEREX.SmartClient.Accounting.Views;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Library.UI;
    using IxmeVex.Accounting.Ireland.Client.Controllers;
    using IxmeVex.Accounting.Ireland.Client.Views;
    using Microsoft.Practices.CompositeUI;

    public class BarristerModuleActions
    {
        /// <summary>
        /// Injected by CompositeUI. Both actions create their child work items under it, so it must
        /// be set before either is called.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public void ManageInvoices(object caller, object target)
        {
            // Demand runs before anything is created. A user without view permission is stopped
            // with no work item or window left behind.
            new InvoicingPermission { CanView = true }.Demand();
            var wi = WorkItem.WorkItems.AddNew<WorkItem>();
            var view = wi.SmartParts.AddNew<BarristerInvoiceListView>();
            // Ties the child work item's lifetime to the view, so closing the window releases the
            // work item.
            view.Disposed += (s, e) => wi.Dispose();
            var info = new RibbonWindowSmartPartInfo { Title = "Manage Invoices" };
            info.Icon = Icon.FromHandle(IconResources.Invoice_16.GetHicon());
            wi.Workspaces["MainWorkspace"].Show(view, info);
            wi.Run();
        }

        /// <summary>
        /// A target that is not a RecordReceiptActionTarget becomes null, so the receipt is started
        /// with no context.
        /// </summary>
        public void RecordOfficeReceipt(object caller, object target)
        {
            RecordReceiptActionTarget targetData = target as RecordReceiptActionTarget;
            var wi = WorkItem.WorkItems.AddNew<ControlledWorkItem<BarristerOfficeWorkItemController>>();
            if (targetData == null)
            {
                wi.Controller.RunRecordOfficeReceipt();
                return;
            }

            // When several members are set, the first one checked wins: Matter, then Invoices,
            // then Disbursement. The journal, cash account and division are used only when all
            // three are null.
            if (targetData.Matter != null)
            {
                wi.Controller.RunRecordOfficeReceipt(targetData.Matter);
                return;
            }

            if (targetData.Invoices != null)
            {
                wi.Controller.RunRecordOfficeReceipt(targetData.Invoices);
                return;
            }

            if (targetData.Disbursement != null)
            {
                wi.Controller.RunRecordOfficeReceipt(targetData.Disbursement);
                return;
            }

            wi.Controller.RunRecordOfficeReceipt(targetData.Journal, targetData.CashAccount, targetData.DivisionID);
        }
    }
}
