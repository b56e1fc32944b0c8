/*
 * Loads the deposit slips for a journal and account on a background task, wraps each translated
 * slip for display and hands the resulting binding list to the view. A slip's payments are fetched
 * separately when asked for, and a journal can be mapped to the division that owns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using LANBEREX.Accounting.Library.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class BankDepositHistoryViewPresenter : BaseAccountingPresenter<IBankDepositHistoryView>
    {
        private BindingList<FormattedDepositSlip> depositSlips;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// The service call runs through Task.Run so the caller is not blocked. The depositSlips
        /// field is replaced on every call, so the view always receives a new list.
        /// </summary>
        public async Task LoadData(long journalId, long accountId)
        {
            DepositSlipSimpleAggregate[] slips =
                await Task.Run(() => AccountingService.FindDepositSlips(journalId, accountId));

            depositSlips = new BindingList<FormattedDepositSlip>(slips.Select(ds =>
                new FormattedDepositSlip(EntityTranslatorService.Translate<DepositSlip>(ds), null)).ToList());
            View.UpdateData(depositSlips);
        }

        public async Task<IList<UIDepositSlipPayment>> GetPayments(long depositSlipID)
        {
            // Each payment's payment, method and transaction are packed into a PaymentAggregate
            // for translation, then paired with that payment's ledger entries. The
            // DepositSlipPayment object only carries the translated Payment.
            return new BindingList<UIDepositSlipPayment>((await Task.Run(() => AccountingService.GetDepositSlip(depositSlipID)))
                .Payments.Select(pay =>
                    new UIDepositSlipPayment(new DepositSlipPayment
                    {
                        Payment = EntityTranslatorService.Translate<Payment>
                        (new PaymentAggregate { Payment = pay.Payment, PaymentMethod = pay.PaymentMethod, Transaction = pay.Transaction }),
                    }.Payment, pay.LedgerEntries)).ToList());
        }
        /// <summary>
        /// Returns the DivisionID of the first division whose office or trust journal equals
        /// journalId, or 0 if none match. Unlike the loaders above, this call runs synchronously.
        /// </summary>
        public long FindAccountingDivision(long journalId)
        {
            return AccountingService.FindAccountingDivisions()
                                        .Where(ad => ad.AccountingDivision.OfficeJournalID == journalId
                                                        || ad.AccountingDivision.TrustJournalID == journalId)
                                        .Select(ad => ad.Division.DivisionID).FirstOrDefault();
        }
    }
}
