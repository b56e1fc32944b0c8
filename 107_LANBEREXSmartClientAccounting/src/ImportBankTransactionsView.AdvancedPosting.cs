/*
 * Handles advanced posting and presentation for imported bank feed transactions shown in a
 * DevExpress grid. When the user clicks the advanced button or the Post New context item, the
 * focused row gets a default accounting event built from its journal, its transaction type and its
 * first allocation candidate. That event's state is then handed to an action in the action catalog
 * for editing. On success, the returned data replaces the row's event and the action pane is
 * redrawn. Grid handlers colour rows by posting status, show a placeholder for missing accounts,
 * block the posting-method popup without an account, and offer the context menu only during
 * side-by-side reconciliation. Other handlers print the grid under a letterhead header and open
 * the lodgement editor for receipts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using AutoMapper;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.EditForm.Helpers;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Domain;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.BusinessCore.Interface.BusinessEntities;
using Task = System.Threading.Tasks.Task;

using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;

namespace LANBEREX.SmartClient.Accounting
{
    public partial class ImportBankTransactionsView : BaseView, IImportBankTransactionsView
    {

        #region Services

        /// <summary>
        /// The [ServiceDependency] attribute makes the CompositeUI object builder inject these
        /// properties when the view is built into its WorkItem, so none of them should be used
        /// before that.
        /// </summary>
        [ServiceDependency]
        public IBankFeedService BankFeedService { set; get; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { set; get; }

        [ServiceDependency]
        public IAccountingService AccountingService { set; get; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { set; get; }

        [ServiceDependency]
        public LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService BusinessCoreClientService { set; get; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { set; get; }

        /// <summary>
        /// Unlike the others, this dependency is requested as a concrete class, so the container
        /// must hold a BankTransactionReaderService instance under that type.
        /// </summary>
        [ServiceDependency]
        public BankTransactionReaderService TransactionReaderService { set; get; }

        #endregion

        #region IImportBankTransactionsView Members

        public void OnUpdateLookUp(IList<Account> accounts)
        {
        }

        public void OnUpdateData(BindingList<UIBankFeedTransaction> bankTransactions)
        {

        }

        /// <summary>
        /// Opens the editor for the focused row's new posting. A default event is built only when
        /// none exists yet, so repeated clicks reopen the event as last edited instead of
        /// rebuilding it from the bank line.
        /// </summary>
        private void AdvancedButton_Click(object sender, EventArgs e)
        {
            // Grab the current record we are posting
            var transaction = this.bankGridView.GetRow(this.bankGridView.FocusedRowHandle) as UIBankFeedTransaction;

            // Logic to select what kind of posting needs to be done.
            if (transaction.NewPosting == null)
            {
                // GetAccountingEvent picks the event class from the journal type, the transaction
                // type and the first allocation candidate.
                transaction.NewPosting = GetAccountingEvent(transaction);
            }

            // Marks the row as posted through the advanced editor and disables the simple post-new
            // inputs while that path is in use.
            transaction.PostNewAdvanced = true;

            this.SetPostNewFieldsEnabled(false);

            // The journal is captured before the callbacks, so each callback wraps its result
            // using the same journal type that chose the action.
            FormattedJournal journal = transaction.Journal;

            // Controlled money is tested first because that event is built for trust lines of
            // either type. Testing Type first would send such a line to the payment or receipt
            // action.
            if (transaction.NewPosting is ControlledMoneyTransactionEvent)
            {
                // Record a controlled money transaction
                this.ActionCatalog.Execute("O:Accounting.RecordControlledMoneyTransaction",
                    this.WorkItem,
                    this,
                    new CMAActionTarget
                    {
                        ModifyEvent = true,
                        EventData = transaction.NewPosting.GetState(),
                        OnSucceeded = ae =>
                        {
                            // The callback rebuilds a typed event from the returned data, then
                            // redraws the action pane for the focused row in New mode.
                            transaction.NewPosting = new ControlledMoneyTransactionEvent(ae);
                            this.DrawActionPane(BankPostingAction.New, bankGridView.FocusedRowHandle);
                        }
                    });
            }
            else if (transaction.Type == TransactionType.Payment)
            {
                // Office journals go to the office action and every other journal type goes to the
                // trust action. The event's current state is passed along with ModifyEvent set.
                var action = journal.JournalType == (short)JournalType.Office
                    ? "O:Accounting.RecordOfficePayment"
                    : "O:Accounting.RecordTrustPayment";

                this.ActionCatalog.Execute(action,
                    this.WorkItem,
                    this,
                    new RecordPaymentActionTarget
                    {
                        ModifyEvent = true,
                        EventData = transaction.NewPosting.GetState(),
                        OnSucceeded = ae =>
                        {
                            // Must mirror the action choice above: an office result becomes
                            // OfficePaymentEvent, and anything else becomes TrustPaymentEvent.
                            transaction.NewPosting = journal.JournalType == (short)JournalType.Office
                                ? new OfficePaymentEvent(ae)
                                : new TrustPaymentEvent(ae);

                            this.DrawActionPane(BankPostingAction.New, bankGridView.FocusedRowHandle);
                        }
                    });

            }
            else
            {
                // We get an Office receipt or a Trust Receipt
                var action = journal.JournalType == (short)JournalType.Office
                    ? "O:Accounting.RecordOfficeReceipt"
                    : "O:Accounting.RecordTrustReceipt";

                // Any transaction type other than Payment reaches this branch and is recorded as a
                // receipt.
                this.ActionCatalog.Execute(action,
                    this.WorkItem,
                    this,
                    new RecordReceiptActionTarget
                    {
                        ModifyEvent = true,
                        EventData = transaction.NewPosting.GetState(),
                        OnSucceeded = ae =>
                        {
                            transaction.NewPosting = journal.JournalType == (short)JournalType.Office
                                ? new OfficeReceiptEvent(ae)
                                : new TrustReceiptEvent(ae);

                            this.DrawActionPane(BankPostingAction.New, bankGridView.FocusedRowHandle);
                        }
                    });
            }

        }

        /// <summary>
        /// Retrieve an event from the bank Transaction
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private IAccountingEvent GetAccountingEvent(UIBankFeedTransaction transaction)
        {
            // Retrieve the journal for the transaction
            var journal = transaction.Journal;

            // Retrieve the account for the transaction
            var account = transaction.Account;

            // Holds at most one target, because only the first posting candidate is ever used.
            // When there are no candidates, the list stays empty.
            var allocations = new List<AllocationTarget>();

            var allocation = transaction.GetNewPostingCandidatesBindingList().FirstOrDefault();

            // The default for all postings should just be the first item in the list
            if (allocation != null)
                allocations.Add(allocation.Inner);

            IAccountingEvent accountingEvent;

            // Theres two types of Office supported events.
            if (journal.JournalType == (short)JournalType.Office)
            {
                // Example: an office journal with a Payment line yields an OfficePaymentEvent. It
                // carries the journal ID, the account ID (0 when the line has no account), the
                // other party, the date, the amount, the single allocation, and payment info from
                // the presenter.
                if (transaction.Type == TransactionType.Payment)
                {
                    accountingEvent = new OfficePaymentEvent
                    {
                        EventInfo = new PaymentEventData
                        {
                            JournalID = journal.JournalID,
                            AccountID = account?.AccountID ?? 0,
                            OtherParty = transaction.OtherEntityName,
                            OriginalDate = transaction.Date,
                            Amount = transaction.Amount,
                            Allocations = allocations,
                            PaymentInfo = _presenter.GetPaymentInfo(transaction)
                        }

                    };
                }
                else
                {
                    accountingEvent = new OfficeReceiptEvent
                    {
                        EventInfo = new ReceiptEventData
                        {
                            JournalID = journal.JournalID,
                            AccountID = account?.AccountID ?? 0,
                            OtherParty = transaction.OtherEntityName,
                            OriginalDate = transaction.Date,
                            Amount = transaction.Amount,
                            Allocations = allocations,
                            PaymentInfo = _presenter.GetPaymentInfo(transaction)
                        }

                    };

                }
            }
            else
            {
                // This is only reached for non-office journals. A trust line becomes a
                // controlled-money entry only when its first candidate targets a controlled-money
                // ledger; a receipt maps to Deposit and anything else to Withdrawal.
                if (allocation != null && allocation.TargetType == BankFeedAllocationTargetType.ControlledMoney)
                {
                    // ControlledMoneyLedgerID is read with .Value, so a first candidate of type
                    // ControlledMoney must carry a ledger ID. This event sets no journal or
                    // account ID, and its address is filled with a dash.
                    accountingEvent = new ControlledMoneyTransactionEvent
                    {
                        EventInfo = new ControlledMoneyTransactionEventData
                        {
                            ControlledMoneyLedgerID = allocation.ControlledMoneyLedgerID.Value,
                            TransactionType = (transaction.Type == TransactionType.Receipt)
                                ? ControlledMoneyTransactionType.Deposit
                                : ControlledMoneyTransactionType.Withdrawal,
                            EntryDate = transaction.Date,
                            Amount = transaction.Amount,
                            OtherEntity = transaction.OtherEntityName,
                            OtherEntityAddress = "-",
                            ReferenceNumber = transaction.Reference,
                            PaymentInfo = _presenter.GetPaymentInfo(transaction)
                        }
                    };
                }
                else
                {
                    // Theres two types of trust accounts
                    if (transaction.Type == TransactionType.Payment)
                    {
                        // Carries the same data as the office payment; only the event class
                        // differs.
                        accountingEvent = new TrustPaymentEvent
                        {
                            EventInfo = new PaymentEventData
                            {
                                JournalID = journal.JournalID,
                                AccountID = account?.AccountID ?? 0,
                                OtherParty = transaction.OtherEntityName,
                                OriginalDate = transaction.Date,
                                Amount = transaction.Amount,
                                Allocations = allocations,
                                PaymentInfo = _presenter.GetPaymentInfo(transaction)
                            }

                        };
                    }
                    else
                    {
                        accountingEvent = new TrustReceiptEvent
                        {
                            EventInfo = new ReceiptEventData
                            {
                                JournalID = journal.JournalID,
                                AccountID = account?.AccountID ?? 0,
                                OtherParty = transaction.OtherEntityName,
                                OriginalDate = transaction.Date,
                                Amount = transaction.Amount,
                                Allocations = allocations,
                                PaymentInfo = _presenter.GetPaymentInfo(transaction)
                            }

                        };

                    }
                }
            }

            // Set after the branches so that every event class gets the line's description and
            // uses the bank date as its event time.
            accountingEvent.Description = transaction.Description;
            accountingEvent.EventTime = transaction.Date;
            return accountingEvent;
        }

        /// <summary>
        /// Tints rows by posting readiness. Invalid handles, group rows and selected rows return
        /// early, so they keep their own look.
        /// </summary>
        private void bankGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (!this.bankGridView.IsValidRowHandle(e.RowHandle))
            {
                return;
            }

            if (this.bankGridView.IsGroupRow(e.RowHandle))
            {
                return;
            }
            if (this.bankGridView.IsRowSelected(e.RowHandle))
            {
                return;
            }

            bool odd = false;
            AppearanceObject appr;
            if (this.bankGridView.OptionsView.EnableAppearanceEvenRow)
            {
                appr = (odd ? this.bankGridView.Appearance.EvenRow : this.bankGridView.Appearance.OddRow).Clone() as AppearanceObject;

                odd = this.bankGridView.GetVisibleIndex(e.RowHandle) % 2 == 0;
            }
            else
            {
                // The appearance is cloned so that setting BackColor below doesn't change the
                // view's shared appearance object.
                appr = this.bankGridView.Appearance.Row.Clone() as AppearanceObject;
            }
            // An exception anywhere in here leaves the row's default appearance in place.
            try
            {
                var bankFeedTransaction = (UIBankFeedTransaction)this.bankGridView.GetRow(e.RowHandle);

                // A null row leaves the appearance uncombined.
                if (bankFeedTransaction == null) return;

                // When the reader supplies no account codes, every row counts as assigned. For
                // example, ReaderHasAccountCodes false with Account null gives true, so such rows
                // never turn yellow.
                var accountIsAssigned = !_presenter.ReaderHasAccountCodes || bankFeedTransaction.Account != null;

                // Sets the style on a row that has an existing matched entry and is currently unprocessed
                if (bankFeedTransaction.MatchedJournalEntryID.HasValue && bankFeedTransaction.ExistingMatches.Count == 1
                    || (bankFeedTransaction.NewPosting != null || (bankFeedTransaction.PostingMethod == BankPostingAction.Process && accountIsAssigned)))
                {
                    // && binds tighter than ||, so a row is white in three cases: it has a matched
                    // entry with exactly one existing match, it already has a new posting, or it
                    // is set to Process with an account assigned.
                    appr.BackColor = Color.White;
                }
                else if (bankFeedTransaction.PostingMethod == BankPostingAction.Process && !accountIsAssigned)
                {
                    // Process with no account is shown yellow, marking a row that still needs its
                    // account picked.
                    appr.BackColor = Color.LightYellow;
                }
                else
                {
                    // Every other row is shown misty rose. One example is a row with no posting
                    // whose match doesn't meet the single-match rule.
                    appr.BackColor = Color.MistyRose;
                }

                e.CombineAppearance(appr);
                // HighPriority lets this appearance take precedence over the view's other
                // appearance settings for the row.
                e.HighPriority = true;
            }
            catch { }
        }


        #endregion


        /// <summary>
        /// Shows a placeholder for rows whose Account value is null. An index of int.MinValue is
        /// left alone, since that value is DevExpress's invalid row handle.
        /// </summary>
        private void BankGridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Account" && e.ListSourceRowIndex != int.MinValue && e.Value == null)
            {
                e.DisplayText = "Unknown Account";
            }
        }

        /// <summary>
        /// Refuses to open the posting-method dropdown until the focused row has an account. It
        /// also refuses when no transaction row is focused, because the null-conditional then
        /// yields null.
        /// </summary>
        private void PostingMethodLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            if ((this.bankGridView.GetRow(this.bankGridView.FocusedRowHandle) as UIBankFeedTransaction)?.Account == null)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Routes to EditLodgement, which ignores non-receipt rows.
        /// </summary>
        private void advancedLodgementButton_Click(object sender, EventArgs e)
        {
            this.EditLodgement();
        }


        #region Context Menu Code

        /// <summary>
        /// Builds the menu item once, and the same instance is reused each time the menu shows.
        /// This must run before the first right-click, or the loop in bankGridView_PopupMenuShowing
        /// has no array.
        /// </summary>
        private void initializeBankViewContextMenuItems()
        {
            var postNewMenuItem = new DXMenuItem("Post New", PostNew_Click, IconResources.Transaction_New_32);
            this._menuItems = new DXMenuItem[] { postNewMenuItem };
        }

        /// <summary>
        /// int.MinValue is DevExpress's invalid row handle, so Post New does nothing without a
        /// focused row. Otherwise it takes the same path as the advanced button.
        /// </summary>
        private void PostNew_Click(object sender, EventArgs e)
        {
            if (this.bankGridView.FocusedRowHandle != int.MinValue)
            {
                this.AdvancedButton_Click(sender, e);
            }
        }


        /// <summary>
        /// Adds Post New only when side-by-side reconciliation is on (null counts as off) and the
        /// clicked spot resolves to a transaction row.
        /// </summary>
        private void bankGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (this._presenter.SideBySideReconciliation != true)
                return;

            (sender as GridView).FocusedRowHandle = e.HitInfo.RowHandle;
            // The clicked row is focused first, so the menu action, which reads the focused row,
            // works on the row the user right-clicked.
            var transaction = this.bankGridView.GetRow(this.bankGridView.FocusedRowHandle) as UIBankFeedTransaction;
            if (transaction == null)
                return;

            // The shared item instances are added to the fresh menu each time it shows.
            foreach (var dxMenuItem in _menuItems)
            {
                e.Menu.Items.Add(dxMenuItem);
            }
        }

        #endregion


        /// <summary>
        /// Prints the grid as currently displayed, under a header built from the registered
        /// letterhead report. Nothing happens if either grid object is null.
        /// </summary>
        private void printListingBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.bankGridControl == null || this.bankGridView == null)
                return;

            _presenter.PrintingService.ShowPrintPreview(
                "Import Bank Allocations",
                this.bankGridControl,
                new PrintSetupInfo
                {
                    Header = _presenter.ReportRegistryService.CreateReport<XtraReport>(
                        "report://LANBEREX.SmartClient.BusinessCore/Letterhead")
                });
        }

        /// <summary>
        /// opens up the accounting edit screen for the existing lodgement entity
        /// </summary>
        private void EditLodgement()
        {
            var transaction = this.bankGridView.GetRow(this.bankGridView.FocusedRowHandle) as UIBankFeedTransaction;

            // Only receipts have a lodgement to edit; payments and any other type return without
            // doing anything.
            if (transaction.Type != TransactionType.Receipt) { return; }

            UILodgement lodgement = transaction.Lodgement;

            // The row's current lodgement is passed to the create-lodgement action for editing.
            _presenter.ActionCatalog.Execute(
                    "O:Accounting.CreateLodgement",
                    this.WorkItem,
                    this,
                    new CreateLodgementTarget
                    {
                        Lodgement = lodgement,
                        OnCommit = ld =>
                        {
                            // The committed lodgement goes into LodgementUpdate, so the row's
                            // original Lodgement property isn't replaced.
                            transaction.LodgementUpdate = ld;
                        }
                    }
                );
        }

        /// <summary>
        /// Follows the designer disposal pattern: the components container is released only on an
        /// explicit dispose, and the base view then does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
