/*
 * Fetches one page of payment slips for an account on a worker thread, wraps each translated slip
 * for the UI, stores the list and pushes it to the view; each LoadData call replaces the stored
 * list.
 */
using System.Threading.Tasks;
using System;
using Task = System.Threading.Tasks.Task;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PrepareChequeHistoryViewPresenter : PrepareChequeViewPresenterBase<PrepareChequeHistoryView>
    {
        #region fields

        private IPagedList<UIPaymentSlip> _paymentSlips;

        #endregion

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public async Task LoadData(long accountId, PageInfo pageInfo)
        {
            // Task.Run moves the blocking service call off the calling thread, and the await
            // resumes afterwards.
            var data = await Task.Run(() =>
            {
                return this.AccountingService.FindPaymentSlips(accountId, pageInfo);
            });

            // Each service record is translated to a PaymentSlip, then wrapped in a UIPaymentSlip
            // inside an item-tracking list.
            _paymentSlips = new ItemTrackingList<UIPaymentSlip>(PagedListBuilder.Build(data, ds => new UIPaymentSlip(this.EntityTranslatorService.Translate<PaymentSlip>(ds))));
            this.View.OnUpdateData(_paymentSlips);
        }
    }
}
