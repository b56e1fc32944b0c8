/*
 * Opens the accounting screens for office-side work: cheque printing, office receipts and
 * payments, purchases, supplier credits, disbursements, purchase payments, bank deposits and
 * matter transfers. Each public method gets a workspace, either from ActivateMultitaskingView or
 * the workspace named "MainWorkspace", and adds a view to the work item's smart parts. It builds
 * window info, often with a small icon, shows the view, then loads or creates the data. Most
 * methods attach a Disposed handler that terminates the work item, so closing the view ends it.
 * Callers who pass onSucceeded are called back through TransactionAccepted with the event state,
 * or through TransactionCommitted with null. The office payment overloads all funnel into one
 * private method that checks posting restrictions and derives division, journal and account before
 * the view receives them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class OfficeWorkItemController : BaseWorkItemController
    {
        #region Services

        /// <summary>
        /// Filled in by the Composite UI container when the controller is built. In this class only
        /// the unallocated-entry receipt reads the service through this property name; the other
        /// methods call AccountingService.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccoutingService { get; set; }

        #endregion Services

        #region Methods

        /// <summary>
        /// Invoked by the framework when the workitem is instantiated.
        /// </summary>
        public override void Run()
        {
            // No controller-specific setup happens here; every screen is built on demand by the
            // methods below.
            base.Run();
        }

        /// <summary>
        /// Shows the cheque preparation screen in the multitasking workspace. The screen is
        /// preloaded for the Office journal type, so only office-journal payments are offered for
        /// printing.
        /// </summary>
        public void RunPrintOfficeCheques()
        {
            var workspace = this.ActivateMultitaskingView();

            // AddNew both creates the view and registers it with the work item, so its
            // dependencies are injected before LoadData runs.
            var printerPaymentPage = this.WorkItem.SmartParts.AddNew<PreparePaymentView>();
            printerPaymentPage.LoadData(JournalType.Office);

            var actionPanelIcon = Icon.FromHandle(Resources.Cheque_Print_16.GetHicon());
            var printerWindowInfo = new WindowSmartPartInfo
            {
                Title = "Prepare cheques",
                Description = "Print cheques",
                Icon = actionPanelIcon
            };
            workspace.Show(printerPaymentPage, printerWindowInfo);
            actionPanelIcon.Dispose();

            // Ties the work item's lifetime to this single view: when the window is closed and the
            // view disposed, the whole work item and its remaining smart parts are torn down.
            printerPaymentPage.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Opens a blank office receipt with no preset division, journal or cash account.
        /// </summary>
        public void RunRecordOfficeReceipt()
        {
            this.RunRecordOfficeReceipt(null, null, null);
        }

        /// <summary>
        /// Any argument may be null; the null-conditional reads turn a missing journal or account
        /// into a null ID instead of throwing. For example, journal null, cashAccount with
        /// AccountID 5 and divsionID 2 gives SetJournalAccount(2, null, 5).
        /// </summary>
        public void RunRecordOfficeReceipt(FormattedJournal journal, FormattedAccount cashAccount, long? divsionID)
        {
            var workspace = this.ActivateMultitaskingView();

            // The view comes from the overridable factory rather than AddNew, so it must be
            // registered with Add on the next step before it is shown.
            var officeReceiptView = this.MakeOfficeReceiptView();

            this.WorkItem.SmartParts.Add(officeReceiptView);

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Receipt",
                Description = "Record receipt of money into Office account",
                Icon = actionPanelIcon
            };

            // Here the division, journal and account are applied before the receipt is created and
            // before the view is shown.
            officeReceiptView.SetJournalAccount(divsionID, journal?.JournalID, cashAccount?.AccountID);

            workspace.Show(officeReceiptView, windowInfo);
            workspace.Show(officeReceiptView, windowInfo);
            // The blank receipt is started last, after the journal and account defaults have been
            // set.
            officeReceiptView.CreateReceipt();
            actionPanelIcon.Dispose();

            officeReceiptView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Starts a receipt for a matter. When a matter is given, the receipt is created from it
        /// first, and only then is the matter's division applied, with journal and account left
        /// unset. A null matter gives a blank receipt with no defaults.
        /// </summary>
        public void RunRecordOfficeReceipt(FormattedMatter matter)
        {
            var workspace = this.ActivateMultitaskingView();

            var officeReceiptView = this.MakeOfficeReceiptView();

            this.WorkItem.SmartParts.Add(officeReceiptView);

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Receipt",
                Description = "Record receipt of money into Office account",
                Icon = actionPanelIcon
            };
            workspace.Show(officeReceiptView, windowInfo);
            actionPanelIcon.Dispose();

            // The view is already on screen at this point, so either branch fills in a visible
            // form.
            if (matter != null)
            {
                officeReceiptView.CreateReceipt(matter);
                officeReceiptView.SetJournalAccount(matter.DivisionID, null, null);
            }
            else
            {
                officeReceiptView.CreateReceipt();
            }

            officeReceiptView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Starts a receipt against a list of invoices, or a blank receipt when the list is null.
        /// An empty but non-null list still goes to the invoice path.
        /// </summary>
        public void RunRecordOfficeReceipt(IList<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInvoice> invoices)
        {
            var workspace = this.ActivateMultitaskingView();

            var officeReceiptView = this.MakeOfficeReceiptView();

            this.WorkItem.SmartParts.Add(officeReceiptView);

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Receipt",
                Description = "Record receipt of money into Office account",
                Icon = actionPanelIcon
            };
            workspace.Show(officeReceiptView, windowInfo);
            actionPanelIcon.Dispose();

            if (invoices != null)
            {
                officeReceiptView.CreateReceipt(invoices);
            }
            else
            {
                officeReceiptView.CreateReceipt();
            }

            officeReceiptView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Starts a receipt for a disbursement, falling back to a blank receipt when none is given.
        /// No division or journal default is applied in either case.
        /// </summary>
        public void RunRecordOfficeReceipt(FormattedDisbursement disbursement)
        {
            var workspace = this.ActivateMultitaskingView();

            var officeReceiptView = this.MakeOfficeReceiptView();

            this.WorkItem.SmartParts.Add(officeReceiptView);

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Receipt",
                Description = "Record receipt of money into Office account",
                Icon = actionPanelIcon
            };
            workspace.Show(officeReceiptView, windowInfo);
            actionPanelIcon.Dispose();

            if (disbursement != null)
            {
                officeReceiptView.CreateReceipt(disbursement);
            }
            else
            {
                officeReceiptView.CreateReceipt();
            }

            officeReceiptView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Starts a receipt for an unallocated entry. When an ID is given, the entry is fetched
        /// from the accounting service and passed to the view; when the ID is null, a blank receipt
        /// is created instead.
        /// </summary>
        public void RunRecordOfficeReceiptForUnallocatedEntry(long? unallocatedEntryId, Action<AccountingEvent> onSucceeded)
        {
            var workspace = this.ActivateMultitaskingView();

            var officeReceiptView = this.MakeOfficeReceiptView();
            this.WorkItem.SmartParts.Add(officeReceiptView);

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Receipt",
                Description = "Record receipt of money into Office account",
                Icon = actionPanelIcon
            };
            workspace.Show(officeReceiptView, windowInfo);
            actionPanelIcon.Dispose();

            if (unallocatedEntryId.HasValue)
            {
                officeReceiptView.CreateReceipt(this.AccoutingService.GetUnallocatedEntry(unallocatedEntryId.Value));
            }
            else
            {
                officeReceiptView.CreateReceipt();
            }

            officeReceiptView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };

            // The success callback is hooked after the receipt has been created. It receives the
            // accepted event's state, read from e.Data.
            if (onSucceeded != null)
            {
                officeReceiptView.TransactionAccepted += (s, e) =>
                {
                    onSucceeded(e.Data.GetState());
                };
            }
        }

        /// <summary>
        /// Uses the matter's division when a matter is given, otherwise null. The private method
        /// overwrites the division from the matter anyway, so both values agree.
        /// </summary>
        public void RunRecordOfficePayment(FormattedMatter matter) => 
            RunRecordOfficePayment(matter, matter != null ? matter.DivisionID : null, null, null, null, null);

        /// <summary>
        /// Journal only: the division, account and transaction source are all left unset.
        /// </summary>
        public void RunRecordOfficePayment(FormattedJournal journal) => 
            RunRecordOfficePayment(null, null, journal, null, null, null);

        /// <summary>
        /// Presets division, journal and cash account for a blank payment. Because no disbursement
        /// is passed, a non-null account is applied by its ID.
        /// </summary>
        public void RunRecordOfficePayment(long? divisionId, FormattedJournal journal, FormattedAccount account) =>
            RunRecordOfficePayment(null, divisionId, journal, null, account, null);

        /// <summary>
        /// Loads the disbursement from the service and translates it into a Disbursement entity
        /// before wrapping it. The division comes from the disbursement's matter when it has one.
        /// The journal is not passed here; the private method derives it from the disbursement
        /// itself.
        /// </summary>
        public void RunRecordOfficePayment(long disbursementId)
        {
            FormattedDisbursement disbursement = new FormattedDisbursement(EntityTranslatorService.Translate<Disbursement>(AccountingService.GetDisbursementByID(disbursementId)));
            RunRecordOfficePayment(null, disbursement.Matter != null ? disbursement.Matter.DivisionID : null, null, disbursement, null, null);
        }

        /// <summary>
        /// The entry is fetched before any view exists. The private method then takes both the
        /// journal and the cash account from it and forwards the callback.
        /// </summary>
        public void RunRecordOfficePaymentForUnallocatedEntry(long unallocatedEntryId, Action<AccountingEvent> onSucceeded)
        {
            var unallocatedEntry = this.AccountingService.GetUnallocatedEntry(unallocatedEntryId);
            RunRecordOfficePayment(null, null, null, null, null, unallocatedEntry, onSucceeded);
        }

        /// <summary>
        /// Reopens an existing payment event for editing. The callback is attached before the view
        /// is shown and before ModifyEvent loads the data. No Disposed handler is attached here, so
        /// closing this view does not terminate the work item from this method.
        /// </summary>
        public void ModifyRecordOfficePayment(AccountingEvent eventData, Action<AccountingEvent> onSucceeded)
        {
            var workspace = this.ActivateMultitaskingView();

            OfficePaymentView officePaymentView = this.WorkItem.SmartParts.AddNew<OfficePaymentView>();

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficePayment_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Modify Office Payment",
                Description = "Modify payment of money out of Office account",
                Icon = actionPanelIcon
            };

            if (onSucceeded != null)
            {
                officePaymentView.TransactionAccepted += (s, e) =>
                {
                    onSucceeded(e.Data.GetState());
                };
            }

            workspace.Show(officePaymentView, windowInfo);
            actionPanelIcon.Dispose();


            officePaymentView.ModifyEvent(eventData);
        }

        /// <summary>
        /// Receipt counterpart of the payment modification above. The order is the same: callback,
        /// show, then ModifyEvent. Again no Disposed handler is attached.
        /// </summary>
        public void ModifyRecordOfficeReceipt(AccountingEvent eventData, Action<AccountingEvent> onSucceeded)
        {
            var workspace = this.ActivateMultitaskingView();

            OfficeReceiptView officePaymentView = this.WorkItem.SmartParts.AddNew<OfficeReceiptView>();

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Modify Office Receipt",
                Description = "Receiving money into office account",
                Icon = actionPanelIcon
            };

            if (onSucceeded != null)
            {
                officePaymentView.TransactionAccepted += (s, e) =>
                {
                    onSucceeded(e.Data.GetState());
                };
            }

            workspace.Show(officePaymentView, windowInfo);
            actionPanelIcon.Dispose();

            officePaymentView.ModifyEvent(eventData);
        }

        /// <summary>
        /// Starts a receipt from an existing accounting event, using the view through its
        /// IOfficeReceiptView interface. The callback uses a null-conditional read, so an accepted
        /// transaction without data reports null rather than throwing.
        /// </summary>
        public void RunRecordOfficeReceipt(AccountingEvent eventData, Action<AccountingEvent> onSucceeded)
        {
            var workspace = this.ActivateMultitaskingView();

            IOfficeReceiptView officePaymentView =
                this.WorkItem.SmartParts.AddNew<OfficeReceiptView>();

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficeReceipt_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Receipt",
                Description = "Record receipt of money into Office account",
                Icon = actionPanelIcon
            };

            if (onSucceeded != null)
            {
                officePaymentView.TransactionAccepted += (s, e) =>
                {
                    onSucceeded(e.Data?.GetState());
                };
            }

            workspace.Show(officePaymentView, windowInfo);
            actionPanelIcon.Dispose();

            // The event is handed to CreateReceipt only after the view is on screen and the
            // callback is in place.
            officePaymentView.CreateReceipt(eventData);
        }

        /// <summary>
        /// Loads a payment event, optionally linked to a scheduled job ID, through LoadEvent.
        /// Unlike the other payment paths, success is signalled on TransactionCommitted, and the
        /// callback always receives null rather than the event state.
        /// </summary>
        public void RunRecordOfficePayment(AccountingEvent eventData, Guid? scheduledJobId, Action<AccountingEvent> onSucceeded)
        {
            var workspace = this.ActivateMultitaskingView();

            OfficePaymentView officePaymentView =
                this.WorkItem.SmartParts.AddNew<OfficePaymentView>();

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficePayment_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Payment",
                Description = "Record payment of money out of Office account",
                Icon = actionPanelIcon
            };

            if (onSucceeded != null)
            {
                officePaymentView.TransactionCommitted += (s, e) =>
                {
                    onSucceeded(null);
                };
            }

            workspace.Show(officePaymentView, windowInfo);
            actionPanelIcon.Dispose();

            officePaymentView.LoadEvent(eventData, scheduledJobId);
        }

        /// <summary>
        /// Shared worker for the office payment overloads. It checks posting restrictions, then
        /// picks the transaction source by priority: matter first, then disbursement, then
        /// unallocated entry, otherwise a blank payment. It then works out the journal and account
        /// to preset. Later sources are ignored when an earlier one is non-null.
        /// </summary>
        private void RunRecordOfficePayment(FormattedMatter matter, long? divisionId, FormattedJournal journal, FormattedDisbursement disbursement, FormattedAccount account, UnallocatedEntry unallocatedEntry, Action<AccountingEvent> onSucceeded = null)
        {
            #region Posting Restrictions

            // The check runs only when a matter is given. Any exception from it is treated as an
            // active restriction: a warning is shown and the method returns before a view is
            // created or added, so no empty window is left behind.
            if (matter != null)
            {
                // may throw error if restriction is in place
                try { this.AccountingService.FireTransactionPostingRestrictionCheck(matter.Inner); }
                catch (Exception)
                {
                    MessageBox.Show("A restriction is in place which prevented the creation of new transactions.",
                        "Transaction Posting Restriction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            #endregion

            var workspace = this.ActivateMultitaskingView();

            OfficePaymentView officePaymentView =
                this.WorkItem.SmartParts.AddNew<OfficePaymentView>();

            Icon actionPanelIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficePayment_32, 16, 16).GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Office Payment",
                Description = "Record payment of money out of Office account",
                Icon = actionPanelIcon
            };
            workspace.Show(officePaymentView, windowInfo);
            actionPanelIcon.Dispose();

            if (matter != null)
            {
                // The matter's own division overrides any division ID the caller passed in.
                divisionId = matter.DivisionID;
                officePaymentView.CreateTransaction(matter, (Payment)null);
            }
            else if (disbursement != null)
            {
                // A disbursement without a matter keeps the division passed by the caller, which
                // may be null.
                if (disbursement.Matter != null)
                {
                    divisionId = disbursement.Matter.DivisionID;
                }

                officePaymentView.CreatePayment(disbursement);
            }
            else if (unallocatedEntry != null)
            {
                officePaymentView.CreateTransaction(unallocatedEntry);
            }
            else
            {
                officePaymentView.CreateTransaction((Payment)null);
            }

            // Caller-supplied journal and account are only defaults. The disbursement and
            // unallocated-entry branches below replace them.
            var journalId = journal?.JournalID;
            var cashAccountId = account?.AccountID;
            if (disbursement != null)
            {
                // For a waiver, the journal is the office journal of the accounting division that
                // matches the disbursement's matter division. FirstOrDefault yields the default
                // value when no accounting division matches.
                if (disbursement.DisbursementType == (short)DisbursementType.Waiver)
                {
                    // get the office journal id
                    journalId = this.AccountingService.FindAccountingDivisions()
                        .Where(da => da.Division.DivisionID == disbursement.Matter.DivisionID)
                        .Select(da => da.AccountingDivision.OfficeJournalID)
                        .FirstOrDefault();
                }
                else if (disbursement.DisbursementSet != null)
                {
                    // Any other disbursement posts to its disbursement set's journal. Without a
                    // set, the caller's journal is kept.
                    journalId = disbursement.DisbursementSet.JournalID;
                }
            }
            else if (unallocatedEntry != null)
            {
                // An unallocated entry supplies both the journal and the cash account, overriding
                // whatever the caller passed.
                journalId = unallocatedEntry.JournalID;
                cashAccountId = unallocatedEntry.CashAccountID;
            }

            // Only disbursement payments are steered to a type of account, Disbursements. For all
            // other sources the account type stays null.
            AccountType? accountType = disbursement != null ? AccountType.Disbursements : null;

            // A specific cash account wins only when there is no disbursement. For example, an
            // unallocated entry with CashAccountID 7 calls SetJournalAccount(division, journal,
            // 7). A disbursement always calls SetJournalAccount(division, journal, Disbursements),
            // even if an account was given. With no account at all, the call receives a null
            // account type.
            if (accountType == null && cashAccountId != null)
            {
                officePaymentView.SetJournalAccount(divisionId, journalId, cashAccountId);
            }
            else
            {
                officePaymentView.SetJournalAccount(divisionId, journalId, accountType);
            }

            // The callback is attached only after the transaction and its defaults are in place.
            // It receives the accepted event's state.
            if (onSucceeded != null)
            {
                officePaymentView.TransactionAccepted += (s, e) =>
                {
                    onSucceeded(e.Data.GetState());
                };
            }

            officePaymentView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Runs the record purchase.
        /// </summary>
        /// <param name="matter">The matter.</param>
        /// <param name="caller">The calling module.</param>
        public void RunRecordPurchase(FormattedMatter matter, object caller)
        {
            // The multitasking view is activated, but the purchase screen itself is shown in the
            // workspace named "MainWorkspace".
            this.ActivateMultitaskingView();

            var mainWorkspace = this.WorkItem.Workspaces.Get("MainWorkspace");

            var disbursementView = this.WorkItem.SmartParts.AddNew<RecordPurchaseView>();
            // The caller's configuration is applied before the view is shown and before the
            // purchase is created from the matter.
            disbursementView.ApplyConfig(caller);

            var windowInfo = new SmartPartInfo
            {
                Title = "Record Purchase",
                Description = "Record Purchase"
            };

            mainWorkspace.Show(disbursementView, windowInfo);
            disbursementView.CreatePurchase(matter);

            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Runs the record purchase.
        /// </summary>
        /// <param name="accountingEvent">The disbursement data to load.</param>
        /// <param name="scheduledJobId">The GUID of the scheduled job in the queue.</param>
        /// <param name="onSucceeded">Action to run if the transaction is successful.</param>
        /// <param name="caller">The calling module.</param>
        public void RunRecordPurchase(AccountingEvent accountingEvent, Guid? scheduledJobId, Action<AccountingEvent> onSucceeded, object caller)
        {
            // Loads a purchase event, optionally tied to a scheduled job, and reports success on
            // TransactionCommitted with a null argument.
            this.ActivateMultitaskingView();

            var workspace = this.WorkItem.Workspaces.Get("MainWorkspace");

            Icon actionPanelIcon = Icon.FromHandle(IconResources.Disbursement_16.GetHicon());
            var windowInfo = new WindowSmartPartInfo
            {
                Title = "Record Purchase",
                Description = "Record Purchase",
                Icon = actionPanelIcon
            };

            var purchaseView = this.WorkItem.SmartParts.AddNew<RecordPurchaseView>();
            purchaseView.ApplyConfig(caller);

            if (onSucceeded != null)
            {
                purchaseView.TransactionCommitted += (s, e) =>
                {
                    onSucceeded(null);
                };
            }

            workspace.Show(purchaseView, windowInfo);
            actionPanelIcon.Dispose();

            purchaseView.LoadEvent(accountingEvent, scheduledJobId);

            purchaseView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// This variant does not activate the multitasking view. It creates a blank purchase first
        /// and only then applies the division and journal defaults, either of which may be null.
        /// </summary>
        public void RunRecordPurchase(long? divisionId, long? journalId, object caller)
        {
            var workspace = this.WorkItem.Workspaces.Get("MainWorkspace");

            var disbursementView = this.WorkItem.SmartParts.AddNew<RecordPurchaseView>();
            disbursementView.ApplyConfig(caller);

            Icon actionPanelIcon = Icon.FromHandle(IconResources.Disbursement_16.GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Purchase",
                Description = "Record Purchase",
                Icon = actionPanelIcon
            };
            workspace.Show(disbursementView, windowInfo);
            actionPanelIcon.Dispose();
            disbursementView.CreatePurchase();
            disbursementView.SetDivisionJournal(divisionId, journalId);
            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Same flow as the blank purchase above, but the view starts a credit note for the given
        /// supplier before the division and journal defaults are set.
        /// </summary>
        public void RunRecordSupplierCredit(long? divisionId, long? journalId, FormattedSupplier supplier, object caller)
        {
            var workspace = this.WorkItem.Workspaces.Get("MainWorkspace");
            var disbursementView = this.WorkItem.SmartParts.AddNew<RecordPurchaseView>();
            disbursementView.ApplyConfig(caller);
            Icon actionPanelIcon = Icon.FromHandle(IconResources.Note_New_16.GetHicon());
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Record Supplier Credit",
                Description = "Record Supplier Credit",
                Icon = actionPanelIcon
            };
            workspace.Show(disbursementView, windowInfo);
            actionPanelIcon.Dispose();
            disbursementView.CreateCreditNote(supplier);
            disbursementView.SetDivisionJournal(divisionId, journalId);
            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Loads a supplier credit event, optionally tied to a scheduled job. Success is reported
        /// on TransactionCommitted with null.
        /// </summary>
        public void RunRecordSupplierCredit(AccountingEvent accountingEvent, Guid? scheduledJobId, Action<AccountingEvent> onSucceeded, object caller)
        {
            this.ActivateMultitaskingView();

            var workspace = this.WorkItem.Workspaces.Get("MainWorkspace");

            Icon actionPanelIcon = Icon.FromHandle(IconResources.Note_New_16.GetHicon());
            var windowInfo = new WindowSmartPartInfo
            {
                Title = "Record Supplier Credit",
                Description = "Record Supplier Credit",
                Icon = actionPanelIcon
            };

            var purchaseView = this.WorkItem.SmartParts.AddNew<RecordPurchaseView>();
            purchaseView.ApplyConfig(caller);

            if (onSucceeded != null)
            {
                purchaseView.TransactionCommitted += (s, e) =>
                {
                    onSucceeded(null);
                };
            }

            workspace.Show(purchaseView, windowInfo);
            actionPanelIcon.Dispose();

            // Credit-note mode is switched on and the layout adjusted only after the event has
            // been loaded into the purchase view.
            purchaseView.LoadEvent(accountingEvent, scheduledJobId);
            purchaseView.CreditNoteMode = true;
            purchaseView.SetViewForCreditNote();

            purchaseView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Runs the record disbursement.
        /// </summary>
        /// <param name="matter">The matter.</param>
        public void RunAnticipateDisbursement(FormattedMatter matter)
        {
            // Opens the disbursement editor in the main workspace and starts a new disbursement
            // for the matter. The window info carries only a title and icon, with no description.
            this.ActivateMultitaskingView();

            var mainWorkspace = this.WorkItem.Workspaces["MainWorkspace"];

            Icon actionPanelIcon = Icon.FromHandle(IconResources.Disbursement_16.GetHicon());
            var disbursementView = this.WorkItem.SmartParts.AddNew<DisbursementEditView>();
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Anticipate Disbursement",
                Icon = actionPanelIcon
            };
            mainWorkspace.Show(disbursementView, windowInfo);
            actionPanelIcon.Dispose();

            disbursementView.CreateDisbursement(matter);

            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Edits the purchase.
        /// </summary>
        /// <param name="disbursementSetId">The disbursement set ID.</param>
        /// <param name="editable">if set to <c>true</c> [editable].</param>
        /// <param name="caller">The calling module.</param>
        public void EditPurchase(long disbursementSetId, bool editable, object caller)
        {
            // Opens an existing purchase by its disbursement set ID. The editable flag is passed
            // through to LoadPurchase, which decides whether changes are allowed.
            this.ActivateMultitaskingView();

            var mainWorkspace = this.WorkItem.Workspaces["MainWorkspace"];
            var disbursementView = this.WorkItem.SmartParts.AddNew<RecordPurchaseView>();
            disbursementView.ApplyConfig(caller);

            var windowInfo = new SmartPartInfo
            {
                Title = "Purchase Details",
                Description = "Purchase Details"
            };
            mainWorkspace.Show(disbursementView, windowInfo);
            disbursementView.LoadPurchase(disbursementSetId, editable);

            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Edits the disbursement.
        /// </summary>
        /// <param name="disbursementId">The disbursement Id.</param>
        /// <param name="editable">if set to <c>true</c> [editable].</param>
        public void EditDisbursement(long disbursementId, bool editable)
        {
            // Opens an existing disbursement by ID in the disbursement editor. The editable flag
            // is passed through to LoadDisbursement.
            this.ActivateMultitaskingView();

            var mainWorkspace = this.WorkItem.Workspaces["MainWorkspace"];

            Icon actionPanelIcon = Icon.FromHandle(IconResources.Disbursement_16.GetHicon());
            var disbursementView = this.WorkItem.SmartParts.AddNew<DisbursementEditView>();
            var windowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Modify Disbursement",
                Icon = actionPanelIcon
            };
            mainWorkspace.Show(disbursementView, windowInfo);
            actionPanelIcon.Dispose();

            disbursementView.LoadDisbursement(disbursementId, editable);

            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// Runs the PayDisbursement
        /// </summary>
        public void RunPayPurchases(IList<long> disbursementSetIDs, FormattedJournal defaultJournal, FormattedAccount defaultAccount)
        {
            // When IDs are given, the matching purchases are fetched in a single page of size
            // int.MaxValue, so every match comes back at once, and each is translated into a
            // FormattedDisbursementSet. A null ID list leaves purchases null, and the view then
            // starts a blank payment instead of loading purchases.
            this.ActivateMultitaskingView();

            var documentWorkspace = this.WorkItem.Workspaces.Get("MainWorkspace");

            var disbursementView = this.WorkItem.SmartParts.AddNew<PayDisbursementView>();
            var windowInfo = new SmartPartInfo
            {
                Title = "Pay Purchase",
                Description = "Pay Purchase"
            };

            IList<FormattedDisbursementSet> purchases = null;
            if (disbursementSetIDs != null)
            {
                purchases = this.AccountingService.FindPurchasesByCriteria(new WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria { DisbursementSetIDs = disbursementSetIDs.ToList() }, new PageInfo(0, int.MaxValue)).Select(ds => EntityTranslatorService.Translate<FormattedDisbursementSet>(ds)).ToList();
            }

            documentWorkspace.Show(disbursementView, windowInfo);

            if (purchases != null)
            {
                disbursementView.LoadPurchases(purchases);
            }
            else
            {
                disbursementView.CreatePayment();
            }

            // set the division
            long? divisionId = null;
            // The division is the first non-null DivisionID among the purchases; divisions 4 then
            // 9 give 4. The selection is of plain long values, so if no purchase has a division,
            // or the list is empty, the result is 0 rather than null.
            if (purchases != null)
            {
                divisionId =
                    purchases
                    .Where(ds => ds.DivisionID.HasValue)
                    .Select(ds => ds.DivisionID.Value)
                    .FirstOrDefault();
            }

            // Defaults are applied only when both a journal and an account are supplied. Otherwise
            // the computed division is never passed to the view either.
            if (defaultJournal != null && defaultAccount != null)
            {
                disbursementView.SetJournalAccount(divisionId, defaultJournal.JournalID, defaultAccount.AccountID);
            }

            disbursementView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// The bulk payment screen receives no purchases here. The fetched purchases serve only to
        /// pick the division, following the same first-non-null rule as in RunPayPurchases,
        /// including the 0 result when none has a division.
        /// </summary>
        public void RunBulkPayment(IList<long> disbursementSetIDs, FormattedJournal defaultJournal, FormattedAccount defaultAccount)
        {
            this.ActivateMultitaskingView();

            var documentWorkspace = this.WorkItem.Workspaces.Get("MainWorkspace");

            var bulkPaymentView = this.WorkItem.SmartParts.AddNew<BulkPaymentView>();
            var windowInfo = new SmartPartInfo
            {
                Title = "Bulk Payment",
                Description = "Bulk Payment"
            };

            IList<FormattedDisbursementSet> purchases = null;
            if (disbursementSetIDs != null)
            {
                purchases = this.AccountingService.FindPurchasesByCriteria(new WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria { DisbursementSetIDs = disbursementSetIDs.ToList() }, new PageInfo(0, int.MaxValue)).Select(ds => EntityTranslatorService.Translate<FormattedDisbursementSet>(ds)).ToList();
            }

            documentWorkspace.Show(bulkPaymentView, windowInfo);

            // set the division
            long? divisionId = null;
            if (purchases != null)
            {
                divisionId =
                    purchases
                    .Where(ds => ds.DivisionID.HasValue)
                    .Select(ds => ds.DivisionID.Value)
                    .FirstOrDefault();
            }

            // As with purchase payments, division, journal and account are set only when both
            // defaults are present.
            if (defaultJournal != null && defaultAccount != null)
            {
                bulkPaymentView.SetJournalAccount(divisionId, defaultJournal.JournalID, defaultAccount.AccountID);
            }

            bulkPaymentView.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        /// <summary>
        /// The journal type is set before the deposit view is shown, so the view opens in the right
        /// context mode.
        /// </summary>
        public void RunPrepareBankDeposit(JournalType journalType)
        {
            var workspace = this.ActivateMultitaskingView();

            var view = this.WorkItem.SmartParts.AddNew<PrepareBankDepositView>();
            var windowInfo = new SmartPartInfo
            {
                Title = "Prepare Bank Deposit",
                Description = "Prepares a bank deposit"
            };

            view.SetContextMode(journalType);
            workspace.Show(view, windowInfo);

            view.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }

        public void RunRecordMatterMatterTransfer()
        {
            var workspace = this.ActivateMultitaskingView();
            var view = this.WorkItem.SmartParts.AddNew<MatterTransferView>();

            // Transfers from this controller are always for the Office journal, and that is fixed
            // before the view is shown.
            view.SetJournalType(JournalType.Office);

            var windowInfo = new SmartPartInfo
            {
                Title = "Matter-Matter Transfer",
                Description = "Office matter to matter transfer"
            };

            workspace.Show(view, windowInfo);

            view.Disposed += (s, e) =>
            {
                this.WorkItem.Terminate();
            };
        }
        #region View Factories
        /// <summary>
        /// Makes the office receipt view.
        /// </summary>
        /// <returns>A new office receipt view.</returns>
        protected virtual OfficeReceiptView MakeOfficeReceiptView()
        {
            // Overridable so that a subclass can supply a different receipt view. Only the receipt
            // overloads that register the view with Add use this factory. The modify-receipt
            // method and the event-based receipt overload create OfficeReceiptView through AddNew
            // and bypass it.
            return new OfficeReceiptView();
        }

        #endregion

        #endregion
    }
}
