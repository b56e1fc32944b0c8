/*
 * Presents a supplier's details and change history: the supplier and tax codes are pushed to the
 * view at once, then the history is fetched on a background task and handed to the view on the
 * calling thread's synchronization context, or an error dialog is shown if the fetch fails.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.WebService.ServiceContracts;

namespace SelbeRa.Client.BusinessCore.Views
{
    public class SupplierDetailsHistoryViewPresenter : BaseBusinessCorePresenter<ISupplierEditView>
    {
        #region Methods

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public void LoadSupplierHistory(FormattedSupplier supplier, List<TaxCodeDefinition> taxCodes)
        {
            if (supplier != null)
            {
                View.OnUpdateData(supplier, taxCodes);
            }

            IList<SupplierDetailHistory> history = null;

            // FromCurrentSynchronizationContext captures the caller's context, so this method must
            // be called from the UI thread for the continuation to update the view there; the
            // fetched list reaches the continuation through the captured history local.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                history = BusinessCoreService.GetSupplierHistory(supplier.SupplierID).ToList();
            }).ContinueWith(t =>
            {
                // Runs even when the fetch faulted; the error is then shown and the view is not
                // given a history.
                if (t.IsFaulted)
                {
                    ShowMessageDialog("Cannot load supplier history: " + t.Exception.GetBaseException().Message, "Supplier", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                View.OnUpdateHistory(history);
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void OnCloseView()
        {
            this.CloseView();
        }
        #endregion
    }
}
