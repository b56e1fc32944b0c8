/*
 * Presents the transfer of funds between a division's office journal and trust journal. OnViewSet
 * fills the view's lookups with cash and cheque payment methods and with the accounting divisions.
 * The two Set...Mode methods record the transfer direction and load the cash accounts of both
 * journals into the view. Commit builds the TransferTarget from the chosen division, accounts and
 * direction, assigns a cheque number when one is needed, and records the transfer on a background
 * task. PrintTransferList and SetIJTs handle report printing and loading the trust tax accounts.
 */
using System;
using Task = System.Threading.Tasks.Task;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Common.Logging;

namespace LANBEREX.SmartClient.Accounting.Views
{


    public class TrustOfficeTransferViewPresenter : BaseAccountingPresenter<ITrustOfficeTransferView>
    {
        private FormattedPayment paymentInfo;
        private IList<FormattedAccount> officeCashAccounts;
        private IList<FormattedAccount> trustCashAccounts;
        /// <summary>
        /// Decides the order of the account lists that LoadDivisionAccounts passes to the view. The
        /// mode methods set it before loading.
        /// </summary>
        private bool isTrustToOffice;
        /// <summary>
        /// Holds only cheque and cash methods and is filled in OnViewSet. Commit looks up the
        /// chosen method here, so a method outside this list never gets a generated cheque number.
        /// </summary>
        private IList<PaymentMethod> paymentMethods;

        protected override void OnViewSet()
        {
            base.OnViewSet();
            paymentMethods = AccountingService.FindPaymentMethods().Where(pm => pm.PaymentMethodType == (short)PaymentMethodType.ChequePayment || pm.PaymentMethodType == (short)PaymentMethodType.CashPayment).ToList();
            View.UpdateTransactionTypeLookup(paymentMethods);
            var divisions = AccountingService.FindAccountingDivisions()
                .Select(ag => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(ag)))
                .ToList();
            View.UpdateLookUp(divisions);
        }


        public override void OnViewReady()
        {
            base.OnViewReady();
            // Starts each view session with a blank payment bound to the view.
            paymentInfo = new FormattedPayment(new Payment());
            View.UpdateData(paymentInfo);
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        
        public async Task Commit(FormattedAccountingDivision division, FormattedAccount sourceAccount, 
            FormattedAccount targetAccount, DateTime transferDate, bool trustToOfficeMode, TransferTarget target)
        {
            // The direction flag swaps the journals. Trust-to-office takes funds from the trust
            // journal and pays them into the office journal; the other mode uses office as the
            // source and trust as the target.
            target.SourceJournalID = trustToOfficeMode
                ? division.TrustJournalID
                : division.OfficeJournalID;
            target.SourceAccountID = sourceAccount.AccountID;
            target.TargetJournalID = trustToOfficeMode
                ? division.OfficeJournalID
                : division.TrustJournalID;
            target.TargetAccountID = targetAccount.AccountID;
            target.DivisionID = division.DivisionID;
            var pmthd = paymentMethods.FirstOrDefault(pm => pm.PaymentMethodID == target.PaymentInfo.PaymentMethodID);
            // A cheque number is generated only when the chosen method is a known cheque method
            // and no number was entered. A number typed by the user is kept as it is.
            if (pmthd != null && pmthd.PaymentMethodType == (short)PaymentMethodType.ChequePayment && string.IsNullOrEmpty(target.PaymentInfo.ChequeNumber))
            {
                const string sequenceNametemp = "sequence://SelbeRa/Accounting/ChequeNumber";
                // The sequence key ends with the source account ID, giving for example prefix/42
                // for account 42. Each source account therefore draws from its own cheque number
                // series.
                var key = string.Concat(sequenceNametemp, "/", sourceAccount.AccountID);
                target.PaymentInfo.ChequeNumber = BusinessCoreService.GenerateNextNumber(key);
            }

            TransactionAggregate trustTx = null;
            TransactionAggregate officeTx = null;
            // The recording call runs on a thread-pool task. An exception it throws reaches the
            // caller through the awaited task.
            await Task.Run(() =>
            {
                AccountingService.RecordTrustOfficeTransfer(transferDate, target, out trustTx, out officeTx);
            });
        }

        public void SetOfficeTrustMode(FormattedAccountingDivision division)
        {
            // Office-to-trust direction; the flag must be set before loading so that the lists
            // reach the view in the right order.
            isTrustToOffice = false;
            LoadDivisionAccounts(division);
        }

        public void SetTrustOfficeMode(FormattedAccountingDivision division)
        {
            isTrustToOffice = true;
            LoadDivisionAccounts(division);
        }

        private void LoadDivisionAccounts(FormattedAccountingDivision division)
        {
            var officeLedger = new FormattedJournal(EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(division.OfficeJournalID)));
            var trustLedger = new FormattedJournal(EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(division.TrustJournalID)));
            officeCashAccounts = officeLedger.GetAccounts(AccountType.Cash).Select(ac => new FormattedAccount(ac)).ToList();
            trustCashAccounts = trustLedger.GetAccounts(AccountType.Cash).Select(ac => new FormattedAccount(ac)).ToList();
            // Trust cash accounts go first when transferring from trust to office; office cash
            // accounts go first otherwise.
            if (isTrustToOffice)
            {
                View.UpdateData(trustCashAccounts, officeCashAccounts);
            }
            else
            {
                View.UpdateData(officeCashAccounts, trustCashAccounts);
            }
        }

        public void PrintTransferList(TrustTransferListReportData reportData)
        {
            // Each call adds a new child work item that holds a transfer controller, and that
            // controller prints the report data.
            ControlledWorkItem<TrustOfficeTransferController> transferController = WorkItem.WorkItems
                .AddNew<ControlledWorkItem<TrustOfficeTransferController>>();
            transferController.Controller.PrintTransferList(reportData);
        }

        internal void SetIJTs(FormattedAccountingDivision division)
        {
            // Replaces the stored trust cash accounts and leaves the office list unchanged. The
            // view then receives the trust cash accounts together with the trust journal's
            // tax-collected accounts, in place of an office list.
            var trustLedger = new FormattedJournal(EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(division.TrustJournalID)));
            trustCashAccounts = trustLedger.GetAccounts(AccountType.Cash).Select(ac => new FormattedAccount(ac)).ToList();

            var taxAccounts = trustLedger.GetAccounts(AccountType.TaxCollected).Select(ac => new FormattedAccount(ac)).ToList();

            View.UpdateData(trustCashAccounts, taxAccounts);
        }
    }
}
