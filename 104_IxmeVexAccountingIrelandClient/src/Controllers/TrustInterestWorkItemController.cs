/*
 * Opens the trust interest transfer view in the multitasking workspace, titled from the resources,
 * and ends the work item once that view is disposed.
 */
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Infrastructure.Library;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Accounting.Ireland.Client.Views.Interest;

namespace IxmeVex.Accounting.Ireland.Client.Controllers
{
    public class TrustInterestWorkItemController : BaseWorkItemController
    {
        public void RecordTrustInterestTransfer()
        {
            var workspace = ActivateMultitaskingView();

            var view = WorkItem.SmartParts.AddNew<TrustInterestTransferView>();
            view.InitializeFields();

            var info = new SmartPartInfo()
            {
                Title = UIResources.InterestTrustTransfer,
                Description = UIResources.InterestTrustTransfer
            };

            workspace.Show(view, info);

            // Terminating on dispose ties the work item's lifetime to the view, so closing the
            // view also ends the work item.
            view.Disposed += (s, e) => WorkItem.Terminate();
        }
    }
}
