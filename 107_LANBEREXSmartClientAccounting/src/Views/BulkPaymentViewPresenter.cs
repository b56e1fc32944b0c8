/*
 * Supports a bulk payment screen that pays several supplier purchases in one transaction. When the
 * view is attached, the presenter loads accounting divisions and general journals into the view's
 * lookups. When the view is ready, it resets the editable Transaction to a prototype payment and
 * sets the search criteria to unpaid items. CompletePayment reads that Transaction, so
 * LoadDefaultData must run first. It builds one allocation per purchase, totals their balances,
 * saves the payment through AccountingService, announces the change on a global event topic and
 * returns the saved transaction.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using System.Linq;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Library.Expressions;
    using LANBEREX.Accounting.Library.Utils;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.EventArgs;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Infrastructure.Domain;
    using FormattedDisbursementSet = SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet;

    /// <summary>
    /// Transaction is the state shared between the view, which edits it, and CompletePayment, which
    /// fills in the rest and saves it.
    /// </summary>
    public class BulkPaymentViewPresenter : BaseAccountingPresenter<BulkPaymentView>
    {
        private FormattedPayment paymentInfo;
        private List<FormattedAccount> cashAccounts;
        private List<PaymentMethod> paymentMethods;
        private DisbursementSearchCriteria criteria;

        #region Methods
        /// <summary>
        /// Each division and general journal comes from the service, is translated to its domain
        /// type and wrapped for display, and both lists go to the view together.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Populate the lookup entities
            List<FormattedAccountingDivision> accountingDivisions = AccountingService
                .FindAccountingDivisions()
                .Select(dv => new FormattedAccountingDivision(base.EntityTranslatorService.Translate<AccountingDivision>(dv)))
                .ToList();

            List<FormattedJournal> journals = AccountingService
                .FindJournals(JournalType.General)
                .Select(ja => base.EntityTranslatorService.Translate<Journal>(ja))
                .Select(jn => new FormattedJournal(jn)).ToList();

            View.UpdateLookUp(accountingDivisions, journals);
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            // Each time the view becomes ready, Transaction and the search criteria are reset to
            // their defaults.
            LoadDefaultData();
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>The payment being entered (date, reference, description, memo), as the view edits it.</summary>
        public FormattedTransaction Transaction { get; private set; }

        public void LoadDefaultData()
        {
            // The prototype payment is dated today with a zero amount, and only its Transaction
            // part is kept. CompletePayment later sets the amount, the supplier and the payment
            // details.
            Transaction = new FormattedTransaction(TransactionUtils.MakePrototypePayment(null, DateTime.Today, 0, null, "Payment of Purchase").Transaction);
            criteria = new DisbursementSearchCriteria();
            // The search starts out limited to unpaid disbursement sets.
            criteria.PaymentStatusType = new[] { PaymentStatusType.Unpaid };
        }
        #endregion

        public FormattedTransaction CompletePayment(List<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet> purchases, Account account)
        {
            FormattedJournalEntry paymentEntry = new FormattedTransaction(TransactionUtils.MakePrototypePayment(null, DateTime.Now, 0, null, "Payment of Purchase").Transaction).JournalEntries.First();

            decimal sumOfPurchases = 0;
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            List<FormattedAccountingDivision> accountingDivisions = AccountingService.FindAccountingDivisions().Select(dv => new FormattedAccountingDivision(base.EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();
            BindingList<DisbursementAllocationTarget> allocations = new BindingList<DisbursementAllocationTarget>();

            // The code takes the payee, division, journal and supplier for the whole payment from
            // the first purchase alone.
            FormattedDisbursementSet firstPurchase = purchases.FirstOrDefault();

            if (firstPurchase.Supplier != null)
            {
                Transaction.OtherEntityID = firstPurchase.Supplier.EntityID;
            }

            Transaction.OtherEntityName = firstPurchase.SupplierName;
            Transaction.OtherEntityAddress = firstPurchase.SupplierAddress;

            // A missing division becomes 0 through GetValueOrDefault.
            long divisionId = firstPurchase.DivisionID.GetValueOrDefault();
            long journalId = firstPurchase.JournalID;

            long supplierId = firstPurchase.SupplierID.Value;

            // Each purchase becomes a tax-inclusive allocation against its disbursement set for
            // its full outstanding balance, and that balance is added to the running total.
            foreach (FormattedDisbursementSet settlement in purchases)
            {
                DisbursementAllocationTarget newAllocation = new DisbursementAllocationTarget();

                newAllocation.AllocationTargetType = AllocationTargetTypes.DisbursementSet;
                newAllocation.Target = settlement;
                newAllocation.Description = string.Format("Payment of {0}: {1}", settlement.SupplierRef, settlement.Comment);
                newAllocation.EditAmount = settlement.Balance;
                newAllocation.TaxExclusive = false;
                newAllocation.TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions);
                newAllocation.TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions);
                allocations.Add(newAllocation);

                sumOfPurchases += settlement.Balance;
            }

            // For example, balances of 120, 0 and 30 give a payment amount of 150.
            Transaction.Amount = sumOfPurchases;

            FormattedSupplier supplier = firstPurchase.Supplier;

            // When the transaction carries a payment, its method, payee and bank details are
            // copied from the supplier, and the method is looked up by the supplier's preferred
            // payment method ID.
            if (Transaction.Payment != null)
            {
                Transaction.Payment.PaymentMethod = AccountingService.FindPaymentMethods().FirstOrDefault(pm => pm.PaymentMethodID == supplier.PreferredPaymentMethod);
                Transaction.Payment.Payee = supplier.FullName;
                Transaction.Payment.AccountName = supplier.AccountName;
                Transaction.Payment.BSBCode = supplier.BSBCode;
                Transaction.Payment.AccountNumber = supplier.AccountNumber;
            }

            // Only allocations with a positive amount are sent, so balances of 120, 0 and 30 send
            // two allocations. The chosen account's ID goes along with the first purchase's
            // division, journal and supplier.
            TransactionAggregate result = AccountingService.SavePurchasePayment(divisionId, journalId, account.AccountID, Transaction.ReferenceNumber, Transaction.TransactionDate, Transaction.Amount, supplierId, Transaction.Description, Transaction.Memo,
                this.EntityTranslatorService.Translate<LANBEREX.Accounting.Interface.DataTypes.PaymentData>(Transaction.Payment.Inner), allocations.Where(a => a.EditAmount > 0).Select(a => a.Inner).ToArray());
            // The saved aggregate is translated back and wrapped, so the caller gets the stored
            // transaction, not the edited one.
            var scopeTran = new FormattedTransaction(this.EntityTranslatorService.Translate<Transaction>(result));
            // The event is published with global scope, so subscribers in other work items learn
            // that disbursement sets changed.
            WorkItem.EventTopics["event://LANBEREX.Accounting/DisbursementSetChanged"].Fire(this, new ChangedEventArgs<DisbursementSet>(), WorkItem, PublicationScope.Global);

            return scopeTran;
        }
    }
}
