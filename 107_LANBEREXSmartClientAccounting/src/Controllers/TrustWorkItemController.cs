/*
 * Opens the trust accounting screens. Every path that opens a view gets a workspace from
 * ActivateMultitaskingView, adds the view to WorkItem.SmartParts and builds window info with a
 * title, a description and usually an icon. It then shows the view and primes it with a matter,
 * journal, unallocated entry or existing event. The public receipt and payment overloads reduce
 * their arguments to ids and pass them to one private receipt method or one private payment
 * method, which decides how the view creates its transaction. Callers can pass a callback that
 * receives the state of the accepted transaction. Most views terminate the WorkItem when they are
 * disposed.
 */
using System;
using System.Drawing;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class TrustWorkItemController : BaseWorkItemController
    {
        #region trust views

        /// <summary>
        /// Cheque printing uses PreparePaymentView, which is loaded with JournalType.Trust before
        /// it is shown. No Disposed handler is attached, so closing this view does not terminate
        /// the WorkItem from this method.
        /// </summary>
        public void RunPrintTrustCheque()
        {
            var workspace = ActivateMultitaskingView();

            var preparePaymentView = WorkItem.SmartParts.AddNew<PreparePaymentView>();

            var icon = Icon.FromHandle(Properties.Resources.Cheque_Print_16.GetHicon());

            var windowSmartPartInfo = new WindowSmartPartInfo
                                      {
                                          Title = "Prepare Cheques",
                                          Description = "Prints cheques",
                                          Icon = icon
                                      };

            preparePaymentView.LoadData(JournalType.Trust);

            workspace.Show(preparePaymentView, windowSmartPartInfo);
            // The icon is disposed as soon as Show returns. Every method here that builds an icon
            // follows this same show-then-dispose order.
            icon.Dispose();
        }        

        /// <summary>
        /// If the matter is null, the division is also null, and the private overload falls through
        /// to the parameterless CreateReceipt. Otherwise the matter's DivisionID is passed on, with
        /// no journal or cash account.
        /// </summary>
        public void RunRecordTrustReceipt(FormattedMatter matter)
        {
            RunRecordTrustReceipt(matter, null, null, matter?.DivisionID ?? null,null);
        }

        /// <summary>
        /// The journal and cash account are reduced to their ids, which are null when the objects
        /// are null. With no matter and no entry, the private overload calls the parameterless
        /// CreateReceipt and then applies these ids.
        /// </summary>
        public void RunRecordTrustReceipt(FormattedJournal journal, FormattedAccount cashAccount, long? divisionId)
        {
            RunRecordTrustReceipt(null, journal?.JournalID, cashAccount?.AccountID, divisionId, null);
        }

        /// <summary>
        /// The entry is looked up by id first. If the lookup returns null, the private overload
        /// falls back to the parameterless CreateReceipt. Journal and cash account ids stay null
        /// here, unlike the payment counterpart, which takes them from the entry.
        /// </summary>
        public void RunRecordTrustReceiptForUnallocatedEntry(long unallocatedEntryId, Action<AccountingEvent> onSucceeded)
        {
            RunRecordTrustReceipt(null, null, null, null, AccountingService.GetUnallocatedEntry(unallocatedEntryId), onSucceeded);
        }

        /// <summary>
        /// The view is shown first. The receipt is then created from the matter if there is one,
        /// otherwise from the unallocated entry, otherwise with no source, and only after that are
        /// the journal and account ids applied. Example: if both a matter and an entry are passed,
        /// only CreateReceipt(matter) runs.
        /// </summary>
        private void RunRecordTrustReceipt(FormattedMatter matter, long? journalId, long? cashAccountId, long? divisionId, UnallocatedEntry unallocatedEntry, Action<AccountingEvent> onSucceeded = null)
        {
            var workspace = ActivateMultitaskingView();

            var trustReceiptView = WorkItem.SmartParts.AddNew<TrustReceiptView>();

            var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TrustReceipt_32, 16, 16).GetHicon());

            var part = new RibbonWindowSmartPartInfo
            {
                Title = UIResources.RecordTrustReceipt,
                Description = "Record incoming trust money",
                Icon = icon
            };

            workspace.Show(trustReceiptView, part);
            icon.Dispose();
            //only set the account if it is not null, otherwise the default account will be set
            if (matter != null) {
                trustReceiptView.CreateReceipt(matter);
            }
            else if (unallocatedEntry != null) {
                trustReceiptView.CreateReceipt(unallocatedEntry);
            }
            else {
                trustReceiptView.CreateReceipt();
            }

            // This call runs on every path, even when the division, journal and cash account ids
            // are all null. The payment flow differs: it skips this call when there is no journal
            // id.
            trustReceiptView.SetJournalAccount(divisionId, journalId, cashAccountId);            

            // The handler passes the state of the accepted transaction's data to the caller. With
            // no callback, nothing is subscribed.
            if (onSucceeded != null)
                trustReceiptView.TransactionAccepted += (s, e) => onSucceeded.Invoke(e.Data.GetState());

            // Closing the view terminates the whole WorkItem, so the end of this view is also the
            // end of its WorkItem.
            trustReceiptView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };
        }
        
        /// <summary>
        /// The division comes from the matter when there is one. No journal id is passed, so the
        /// private overload never calls SetJournalAccount on this path.
        /// </summary>
        public void RunRecordTrustPayment(FormattedMatter matter)
        {
            long? divisionId = null;

            if (matter != null)
                divisionId = matter.DivisionID;

            RunRecordTrustPayment(matter, divisionId, null, null, null, null);
        }

        /// <summary>
        /// This works like the matter-only overload but also hands the disbursement to
        /// CreateTransaction. Only the matter branch uses the disbursement, so it is ignored when
        /// matter is null.
        /// </summary>
        public void RunRecordTrustPayment(FormattedMatter matter, FormattedDisbursement disbursement)
        {
            long? divisionId = null;

            if (matter != null)
                divisionId = matter.DivisionID;

            RunRecordTrustPayment(matter, divisionId, null, null, null, disbursement);
        }

        /// <summary>
        /// No division is passed. Example: with a journal and a null cashAccount, journalId has a
        /// value and cashAccountId is null, so SetJournalAccount runs with a null cash account.
        /// With a null journal, no account is set up at all.
        /// </summary>
        public void RunRecordTrustPayment(FormattedJournal journal, FormattedAccount cashAccount)
        {
            RunRecordTrustPayment(null, null, journal?.JournalID, cashAccount?.AccountID, null, null);
        }

        /// <summary>
        /// Unlike the receipt counterpart, the entry's own JournalID and CashAccountID drive
        /// SetJournalAccount. The entry is dereferenced immediately, so the lookup has to return an
        /// entry.
        /// </summary>
        public void RunRecordTrustPaymentForUnallocatedEntry(long unallocatedEntryId, Action<AccountingEvent> onSucceeded)
        {
            var unallocatedEntry = AccountingService.GetUnallocatedEntry(unallocatedEntryId);

            RunRecordTrustPayment(null, null, unallocatedEntry.JournalID, unallocatedEntry.CashAccountID, unallocatedEntry, null, onSucceeded);
        }        

        /// <summary>
        /// The posting restriction check runs before anything is shown. After that, this method
        /// follows the receipt flow, but it sets the journal account only when a journal id exists.
        /// </summary>
        private void RunRecordTrustPayment(FormattedMatter matter, long? divisionId, long? journalId, long? cashAccountId, UnallocatedEntry unallocatedEntry, FormattedDisbursement disbursement, Action<AccountingEvent> onSucceeded=null)
        {
            //if passed a matter, verify that the current user has rights to create a transaction against the matter
            if (matter != null)
            {
                //check for restriction
                try
                {
                    AccountingService.FireTransactionPostingRestrictionCheck(matter.Inner);
                }
                catch (Exception)
                {
                    // Any exception from the check lands here, not only a restriction failure. The
                    // method then returns before a workspace is activated or a view is created.
                    System.Windows.Forms.MessageBox.Show("A restriction is in place which prevented the creation of new transactions.",
                        "Transaction Posting Restriction", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    return;
                }
            }

            var workspace = ActivateMultitaskingView();

            var trustPaymentView = WorkItem.SmartParts.AddNew<TrustPaymentView>();

            var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TrustPayment_32, 16, 16).GetHicon());

            var part = new RibbonWindowSmartPartInfo
            {
                Title = UIResources.RecordTrustPayment,
                Description = "Record outgoing trust money",
                Icon = icon
            };

            workspace.Show(trustPaymentView, part);
            icon.Dispose();
            //only set the account if it is not null, otherwise the default account will be set
            if (matter != null)
            {
                // The matter's division replaces whatever divisionId was passed in.
                divisionId = matter.DivisionID;
                trustPaymentView.CreateTransaction(matter, disbursement);
            }
            else if (unallocatedEntry != null)
            {
                trustPaymentView.CreateTransaction(unallocatedEntry);
            }
            else
            {
                // The cast selects the Payment overload of CreateTransaction, with no payment
                // supplied.
                trustPaymentView.CreateTransaction((Payment)null);
            }

            // At least a journal id is needed, or SetJournalAccount is not called. Example:
            // journal 5 with cash 9 passes both ids. Journal 5 with no cash id fails this test and
            // reaches the next branch, which passes 5 with a null cash id.
            if (journalId.HasValue && cashAccountId.HasValue)
            {
                trustPaymentView.SetJournalAccount(divisionId, journalId, cashAccountId);
            }
            else if (journalId.HasValue)
            {
                // The cast gives the null the long? type, matching the argument types used in the
                // call above.
                trustPaymentView.SetJournalAccount(divisionId, journalId, (long?)null);
            }

            if (onSucceeded != null)
                trustPaymentView.TransactionAccepted += (s, e) => onSucceeded.Invoke(e.Data.GetState());

            trustPaymentView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };
        }
        
        /// <summary>
        /// The journal type may be null. It is handed to the view before Show.
        /// </summary>
        public void RunReconciliation(JournalType? journalType)
        {
            var workspace = ActivateMultitaskingView();

            var trustReconcileView = WorkItem.SmartParts.AddNew<TrustReconcileView>();

            trustReconcileView.SetContextJournalType(journalType);

            var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.BankReconciliation_32, 16, 16).GetHicon());

            var part = new RibbonWindowSmartPartInfo
            {
                Title = UIResources.BankReconciliation,
                Icon = icon
            };

            workspace.Show(trustReconcileView, part);
            icon.Dispose();

            trustReconcileView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };

        }

        /// <summary>
        /// The deposit view is shown with a plain SmartPartInfo and no icon. Unlike cheque
        /// printing, the view is given no journal type.
        /// </summary>
        public void RunPrepareTrustBankDeposit()
        {
            var workspace = ActivateMultitaskingView();

            var depositView = WorkItem.SmartParts.AddNew<PrepareBankDepositView>();

            var part = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo
            {
                Title = "Prepare Bank Deposit",
                Description = "Prepares a bank deposit"
            };

            workspace.Show(depositView, part);

            depositView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };
        }

        /// <summary>
        /// The trust-to-office transfer view is shown with a plain SmartPartInfo and no icon.
        /// Disposing the view terminates the WorkItem.
        /// </summary>
        public void RecordTrustOfficeTransfer()
        {
            var workspace = ActivateMultitaskingView();

            var rtView = WorkItem.SmartParts.AddNew<TrustOfficeTransferView>();

            var part = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo
            {
                Title = UIResources.TrustOfficeTransfer,
                Description = "Pays off outstanding invoices",
            };

            workspace.Show(rtView, part);

            rtView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };
        }

        /// <summary>
        /// The shared matter transfer view is set to JournalType.Trust before it is shown.
        /// </summary>
        public void RunRecordMatterMatterTransfer()
        {
            var workspace = ActivateMultitaskingView();

            var matterTransferView = WorkItem.SmartParts.AddNew<MatterTransferView>();

            matterTransferView.SetJournalType(JournalType.Trust);

            var part = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo
            {
                Title = "Matter-Matter Transfer",
                Description = "Trust matter to matter transfer"
            };

            workspace.Show(matterTransferView, part);

            matterTransferView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };
        }

        //#statutory
        public void RunMakeStatutoryTransfer()
        {
            var workspace = ActivateMultitaskingView();

            var statutoryDepositView = WorkItem.SmartParts.AddNew<TrustStatutoryDepositView>();

            var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TrustStatDeposit_32, 16, 16).GetHicon());

            var part = new RibbonWindowSmartPartInfo
            {
                Title = "Statutory Transfer",
                Description = "Statutory transfer",
                Icon = icon
            };

            workspace.Show(statutoryDepositView, part);
            icon.Dispose();

            statutoryDepositView.Disposed += (s, e) =>
            {
                WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Reopens an existing trust payment for changes. The callback is wired before Show, and
        /// ModifyEvent loads the event after Show. No restriction check runs and no Disposed
        /// handler is attached here.
        /// </summary>
        public void RunRecordTrustPayment(AccountingEvent eventData, Action<AccountingEvent> onSucceeded)
        {
            var workspace = ActivateMultitaskingView();

            var trustPaymentView = WorkItem.SmartParts.AddNew<TrustPaymentView>();

            var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TrustPayment_32, 16, 16).GetHicon());

            var part = new RibbonWindowSmartPartInfo
            {
                Title = "Modify " + Properties.Resources.AccountingTrustConfig_Title + " Payment",
                Description = "Post payment into " + Properties.Resources.AccountingTrustConfig_Title + " account",
                Icon = icon
            };

            if (onSucceeded != null)
                trustPaymentView.TransactionAccepted += (s, e) => onSucceeded.Invoke(e.Data.GetState());

            workspace.Show(trustPaymentView, part);
            icon.Dispose();

            trustPaymentView.ModifyEvent(eventData);
        }

        /// <summary>
        /// This is the receipt version of the modify-payment method, with the same order:
        /// subscribe, show, then ModifyEvent. No Disposed handler is attached.
        /// </summary>
        public void RunRecordTrustReceipt(AccountingEvent eventData, Action<AccountingEvent> onSucceeded)
        {
            var workspace = ActivateMultitaskingView();

            var trustReceiptView = WorkItem.SmartParts.AddNew<TrustReceiptView>();

            var icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TrustReceipt_32, 16, 16).GetHicon());

            var part = new RibbonWindowSmartPartInfo
            {
                Title = "Modify " + Properties.Resources.AccountingTrustConfig_Title + " Receipt",
                Description = "Post receipt of money into " + Properties.Resources.AccountingTrustConfig_Title + " account",
                Icon = icon
            };

            if (onSucceeded != null)
                trustReceiptView.TransactionAccepted += (s, e) => onSucceeded.Invoke(e.Data.GetState());

            workspace.Show(trustReceiptView, part);
            icon.Dispose();

            trustReceiptView.ModifyEvent(eventData);
        }
        #endregion
    }
}
