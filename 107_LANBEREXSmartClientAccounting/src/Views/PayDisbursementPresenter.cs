/*
 * Lets a user pay one or more unpaid supplier purchases (disbursement sets) with a single payment
 * transaction. OnViewSet fills the division, journal and payment-status lookups.
 * CreateJournalEntry, LoadPurchases or LoadDisbursementsBySupplier then build the journal entry
 * and the list of allocations against purchases. Commit sends the entry, its payment details and
 * the allocations with a positive applied amount to AccountingService.SavePurchasePayment, then
 * fires a disbursement-set change event. The three fields are shared state, so a journal entry
 * must exist before LoadDisbursementsBySupplier or Commit runs, because both dereference its
 * Transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AutoMapper;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Accounting.Library.Utils;
using SelbeRa.Accounting.Resources;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;


namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The Presenter class that presents the disbursement money view
    /// </summary>
    public class PayDisbursementPresenter : BaseAccountingPresenter<IPayDisbursementView>
    {
        /// <summary>
        /// The journal entry being edited. CreateJournalEntry or LoadJournalEntry sets it, and
        /// LoadPurchases sets it through CreateJournalEntry.
        /// </summary>
        private FormattedJournalEntry formattedJournalEntry;
        /// <summary>
        /// The allocation rows bound to the view. Each load method replaces the whole list and
        /// passes the new instance to the view, so changes to an old list are not reflected.
        /// </summary>
        private BindingList<DisbursementAllocationTarget> allocations;
        /// <summary>
        /// The payment part of the current transaction. PopulateSupplierPaymentDetails reassigns it
        /// before filling in supplier details.
        /// </summary>
        private FormattedPayment payment;

        /// <summary>
        /// When this view object has been hooked up to the presenter
        /// this method will be called
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
            // Divisions are translated into domain entities and wrapped for display. LoadPurchases
            // rebuilds this same list later.
            List<FormattedAccountingDivision> divisionList =
                  AccountingService.FindAccountingDivisions(). 
                  Select(dv => { return
                      new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv)); }).ToList();

            // Fills the payment-status lookup from the PaymentStatusType enumeration.
            View.UpdateLookUp(EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>());

            // Only office-type journals are offered here. LoadPurchases later narrows the journal
            // lookup to the purchases' own journal.
            View.UpdateLookUp(divisionList,
                 AccountingService.FindJournals( JournalType.Office).
                     Select(ja => { return EntityTranslatorService.Translate<Journal>(ja); }).
                         Select(jn => { return new FormattedJournal(jn); }).ToList());
        }

        /// <summary>
        /// This method will be called immediately after the view has been displayed on the user's screen
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Close the open view
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }

        #region Methods

        public FormattedJournalEntry CreateJournalEntry()
        {
            // Starts from a prototype payment dated now with a zero amount. Its first journal
            // entry becomes the entry being edited.
            FormattedTransaction transaction = new FormattedTransaction(
                 TransactionUtils.MakePrototypePayment(null, DateTime.Now, decimal.Zero , null, "Payment of Purchase").Transaction);

            formattedJournalEntry = transaction.JournalEntries.First();
            // A new entry starts with no allocations. The view receives both the entry and this
            // empty list.
            allocations = new BindingList<DisbursementAllocationTarget>();

            View.UpdateView(formattedJournalEntry);
            View.UpdateView(allocations);

            return formattedJournalEntry;
        }

        public FormattedJournalEntry LoadJournalEntry(long journalEntryId)
        {
            JournalEntry je = new JournalEntry();

            allocations = new BindingList<DisbursementAllocationTarget>();
            // Builds the entry from a freshly constructed JournalEntry. Payment is only taken from
            // it when the entry has a transaction.
            formattedJournalEntry = new FormattedJournalEntry(je);

            if (formattedJournalEntry.Transaction != null)
                payment = formattedJournalEntry.Transaction.Payment;

            View.UpdateView(formattedJournalEntry);
            View.UpdateView(allocations);
            return formattedJournalEntry;
        }

        /// <summary>
        /// Supplies the default row for a BindingList AddingNew event. It wraps an empty
        /// disbursement set and gives it a stock description.
        /// </summary>
        void allocations_AddingNew(object sender, AddingNewEventArgs e)
        {
            DisbursementAllocationTarget newAllocation = new DisbursementAllocationTarget(new FormattedDisbursementSet());
            newAllocation.Description = "Payment for Purchase";
            e.NewObject = newAllocation;
        }

 

        /// <summary>
        /// Requires formattedJournalEntry to exist already, because PopulateSupplierPaymentDetails
        /// reads its Transaction. Unlike LoadPurchases, it leaves the transaction amount as it is.
        /// </summary>
        public void LoadDisbursementsBySupplier( FormattedSupplier supplier, FormattedJournal journal, BillingStatusType[] billingStatuses)
        {
            IList<TaxCodeDefinition> taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            allocations = new BindingList<DisbursementAllocationTarget>(); 
            // Searches only unpaid purchases for this supplier and journal, restricted to the
            // given billing statuses. The search uses a default PageInfo.
            var disbursementSearchCriteria = new WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria
            {
                SupplierID = supplier.SupplierID,
                JournalID = journal.JournalID,
                PaymentStatus = new[] { PaymentStatusType.Unpaid },
                BillingStatus = billingStatuses
            };

            foreach (var disbursementSet in AccountingService.FindPurchasesByCriteria(disbursementSearchCriteria, new PageInfo()).Select(d =>
                           new DisbursementAllocationTarget
                           {
                               AllocationTargetType = AllocationTargetTypes.DisbursementSet,
                               Target = EntityTranslatorService.Translate<FormattedDisbursementSet>(d),
                               Description = "Payment of " + d.DisbursementSet.SupplierRef + ": " + d.DisbursementSet.Comment,
                               
                               // Default the amount in the disbursement money transaction allocation to the purchase balance
                               EditAmount = d.DisbursementSet.Balance,

                               TaxExclusive = false,
                               
                               TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                               TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)

                           }))
            {
                allocations.Add(disbursementSet);
            }

            // Overwrites the payment's payee and bank details with the supplier's.
            PopulateSupplierPaymentDetails(supplier);

            View.UpdateView(formattedJournalEntry);
            View.UpdateView(allocations);
        }

        public void LoadPurchases(IList<FormattedDisbursementSet> purchases)
        {
            // Creates a fresh journal entry first, so an empty purchase list still leaves the view
            // showing a new blank payment.
            CreateJournalEntry();
            decimal amount = default(decimal);

            allocations = new BindingList< DisbursementAllocationTarget>();
            IList<TaxCodeDefinition> taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();

            FormattedDisbursementSet primaryPurchase = purchases.FirstOrDefault();
            // With no purchases the method returns after CreateJournalEntry, leaving an empty
            // allocation list and a zero amount.
            if (primaryPurchase == null)
                return;

            

            if (primaryPurchase.Supplier != null)
            {
                formattedJournalEntry.Transaction.OtherEntityID = primaryPurchase.Supplier.EntityID;
            }
            formattedJournalEntry.Transaction.OtherEntityName = primaryPurchase.SupplierName;
            formattedJournalEntry.Transaction.OtherEntityAddress = primaryPurchase.SupplierAddress;


            List<FormattedAccountingDivision> divisionList =
                AccountingService.FindAccountingDivisions().
                    Select(dv => { return
                        new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv)); }).ToList();

            // The journal lookup is limited to the first purchase's journal. The loop below
            // rejects any purchase from a different journal.
            Journal journal = EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(primaryPurchase.JournalID));
            View.UpdateLookUp(divisionList, new FormattedJournal[] { new FormattedJournal(journal) });

            BindingList<DisbursementAllocationTarget> allocationTargets = new BindingList<DisbursementAllocationTarget>();
            long? divisionId = null;
            long journalId = 0;
            long supplierId = 0;
            FormattedSupplier supplier = null;

            // Checks that every purchase shares one journal, division and supplier. It also sums
            // the amounts to pay. An exception thrown here leaves allocations empty and the
            // journal entry still new.
            foreach (FormattedDisbursementSet ds in purchases)
            {
                // A zero journalId means no journal has been seen yet. The first purchase sets it,
                // and any later mismatch throws.
                if (journalId == 0)
                    journalId = ds.JournalID;
                else if (journalId != ds.JournalID)
                    throw new ApplicationException("Cannot pay purchases that belong to different journals with a single transaction");

                // Purchases without a division are accepted. The first non-null division is kept,
                // and only a different non-null division throws. For example, null, 5, null, 5
                // passes, but 5 then 7 throws.
                if (divisionId == null && ds.DivisionID != null)
                    divisionId = ds.DivisionID.Value;
                else if( divisionId != ds.DivisionID && ds.DivisionID != null )
                    throw new ApplicationException("Cannot pay purchases that belong to different divisions with a single transaction");

                // SupplierID.Value throws if a purchase has no supplier ID. Zero marks "not yet
                // set", in the same way as journalId.
                if (supplierId == 0)
                    supplierId = ds.SupplierID.Value;
                else if (supplierId != ds.SupplierID)
                    throw new ApplicationException("Cannot pay purchases that belong to different suppliers with a single transaction");

                // All purchases share one supplier ID, so keeping the last Supplier object is
                // enough for the payment details.
                supplier = ds.Supplier;

                DisbursementAllocationTarget newAllocation = new DisbursementAllocationTarget
                {
                    AllocationTargetType = AllocationTargetTypes.DisbursementSet,
                    Target = ds,
                    Description = "Payment of " + ds.SupplierRef + ": " + ds.Comment,
                    EditAmount = ds.Balance,
                    TaxExclusive = false,
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
                };

                allocationTargets.Add(newAllocation);

                // The transaction amount is the sum of each allocation's AmountApplied. That
                // property is computed inside the allocation type from the values set above.
                amount += newAllocation.AmountApplied;
            }

            if (supplier != null)
            {
                PopulateSupplierPaymentDetails(supplier);
            }

            // Banking Account
            View.SetJournalAccount(divisionId, journalId, null);
            formattedJournalEntry.Transaction.Amount = amount;

            View.UpdateView(formattedJournalEntry);
            View.UpdateView(allocationTargets);
            View.SetContextMode(primaryPurchase.Supplier);
            // Stored only at the end, so the allocations that Commit uses are the ones the view
            // was given.
            allocations = allocationTargets;
        }

        /// <summary>
        /// Does nothing when the transaction has no payment. The payment method is matched by ID
        /// against the supplier's preferred method and becomes null when none matches.
        /// </summary>
        private void PopulateSupplierPaymentDetails(FormattedSupplier supplier)
        {
            payment = formattedJournalEntry.Transaction.Payment;
            if (payment != null)
            {
                payment.PaymentMethod = AccountingService.FindPaymentMethods().FirstOrDefault(
                    pm => pm.PaymentMethodID == supplier.PreferredPaymentMethod );
                payment.Payee = supplier.FullName;
                payment.AccountName = supplier.AccountName;
                payment.BSBCode = supplier.BSBCode;
                payment.AccountNumber = supplier.AccountNumber;
            }
        }

        public FormattedTransaction Commit(FormattedAccountingDivision division, FormattedJournal journal, Account account, long supplierId)
        {
            // For each allocation that will be saved, copies the disbursement set's StorageID onto
            // the allocation if the allocation has none of its own.
            allocations.Where(a => a.AmountApplied > decimal.Zero).ForEach(a =>
            {
                if (string.IsNullOrWhiteSpace(a.Inner.StorageID) && !string.IsNullOrWhiteSpace(a.DisbursementSet.StorageID))
                    a.Inner.StorageID = a.DisbursementSet.StorageID;
            });

            // Requires the transaction to have a Payment, because its Inner is translated
            // unconditionally. Allocations with a zero or negative applied amount are left out of
            // the saved array.
            var savedTransaction =
                AccountingService.SavePurchasePayment(
                       division.DivisionID,
                       journal.JournalID,
                       account.AccountID,
                       formattedJournalEntry.Transaction.ReferenceNumber,
                       formattedJournalEntry.Transaction.TransactionDate,
                       formattedJournalEntry.Transaction.Amount,
                       supplierId,
                       formattedJournalEntry.Transaction.Description,
                       formattedJournalEntry.Transaction.Memo,
                       EntityTranslatorService.Translate<PaymentData>(formattedJournalEntry.Transaction.Payment.Inner),
                       allocations.Where(a => a.AmountApplied > decimal.Zero).Select(a => a.Inner).ToArray()
                   );

            // Returns the transaction as saved by the service, not the locally edited one.
            FormattedTransaction newTransaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(savedTransaction));

            // Published in global scope, so subscribers outside this WorkItem receive the change
            // notice. No specific disbursement set is carried in the arguments.
            WorkItem.EventTopics["event://LANBEREX.Accounting/DisbursementSetChanged"].Fire(this, new ChangedEventArgs<DisbursementSet>(), WorkItem, PublicationScope.Global );

            return newTransaction;
        }



        /// <summary>
        /// If Commit throws, the view stays open and no new payment is started. The saved
        /// transaction that Commit returns is discarded.
        /// </summary>
        public void CommitAndNew(FormattedAccountingDivision division, FormattedJournal journal, Account account, long supplierId )
        {
            // Commit Current transaction
            Commit(division, journal, account, supplierId);
            OnCloseView();

            // Start New transaction
            ActionCatalog.Execute("O:Accounting.PayPurchases", this.WorkItem.Parent, this, null);
        }

        public void OpenDisbursement(long disbursementSetId)
        {
            // Opens the purchase editor, passing the disbursement set ID as the action argument.
            ActionCatalog.Execute( "O:Accounting.EditPurchase", this.WorkItem, this, disbursementSetId );
        }

        /// <summary>
        /// Wraps a named payment-note report in a distributable item. The arguments record the
        /// supplier entity, title, item type and a notification flag.
        /// </summary>
        public PurchasePaymentNote CreateReport(string reportName, string reportTitle, FormattedTransaction transaction, long supplierEntityID)
        {
            PurchasePaymentNote pnote = new PurchasePaymentNote();
            // The registry creates the report type by name. SetData then gives it the title and
            // the transaction to print.
            PurchasePaymentNoteReport paymentNoteReport = ReportRegistryService.CreateReport<PurchasePaymentNoteReport>(reportName);

            var reportData = new PaymentNoteReportData() { ReportTitle = reportTitle, Transaction = transaction };
            paymentNoteReport.SetData(reportData);

            ((IDistributableItem)pnote).Distributable = paymentNoteReport;
            ((IDistributableItem)pnote).DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EntityID"] = supplierEntityID;
            ((IDistributableItem)pnote).DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = reportTitle;
            ((IDistributableItem)pnote).DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ShowNotification"] = true;

            ((IDistributableItem)pnote).DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "Purchase";

            return pnote;
        }

        /// <summary>
        /// Holds a report and its distribution settings for the distribution services. Args and
        /// exceptions are exposed only as the mutable collections created with the object.
        /// </summary>
        public class PurchasePaymentNote : IDistributableItem
        {
            #region IDistributableItem Members

            object IDistributableItem.Distributable
            {
                get; set;
            }

            private DistributionOptions _distributionOptions;
            private DistributionProcessStatus _distroProcessStatus;
            private string _distroStatusMessage;

            public DistributionProcessStatus DistributionProcessStatus
            {
                get
                {
                    return _distroProcessStatus;
                }
                set
                {
                    _distroProcessStatus = value;
                }
            }

            IDictionary<string, object> IDistributableItem.DistributionArgs
            {
                get
                {
                    return _distributionArgs;
                }
            }

            IList<Exception> IDistributableItem.Exceptions
            {
                get
                {
                    return _exceptions;
                }
            }

            public string StatusMessage
            {
                get
                {
                    return _distroStatusMessage;
                }
                set
                {
                    _distroStatusMessage = value;
                }
            }

            /// <summary>
            /// Created lazily on first access with this item as its owner, then reused on every
            /// later access.
            /// </summary>
            DistributionOptions IDistributableItem.DistributionOptions
            {
                get
                {
                    if (_distributionOptions == null)
                    {
                        _distributionOptions = new DistributionOptions(this);
                    }
                    return _distributionOptions;
                }
            }

            #endregion IDistributableItem Members

            /// <summary>
            /// Created with the object and never replaced, so callers add to these collections
            /// rather than assign them.
            /// </summary>
            private List<Exception> _exceptions = new List<Exception>();
            private Dictionary<string, object> _distributionArgs = new Dictionary<string, object>();
        }

        #endregion Methods
    }
}
