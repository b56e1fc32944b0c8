/*
 * Presenter that keeps one payment under edit, fills the payment-method and cheque-type lookups,
 * and applies defaults that depend on the chosen method. OnViewSet must run first, because every
 * method lookup searches the list it builds. LoadPayment must come before SetMethod and the
 * SetDefault calls, since they all change the stored payment in place. SetTransactionTypes should
 * also precede SetMethod so the receipt rules can apply. Updates to the view wait until
 * OnViewReady, which pushes any payment loaded before then.
 */
using System;
using ChequeStatus = LANBEREX.Accounting.Interface.Constants.ChequeStatusType;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PaymentDetailsViewPresenter : BaseAccountingPresenter<IPaymentDetailsView>
    {
        private FormattedPayment payment;
        private IList<UIPaymentMethod> allMethods;
        /// <summary>
        /// Stays null until SetValidPaymentMethods runs, and while null SetMethod accepts any known
        /// method.
        /// </summary>
        private IList<UIPaymentMethod> validMethods;
        private IList<TransactionType> _transactionTypes;
        /// <summary>
        /// When true, SetMethod only swaps the method and leaves dates and cheque status as they
        /// are.
        /// </summary>
        private bool _readOnly;
        private bool _isViewReady;

        protected override void OnViewSet()
        {
            base.OnViewSet();
            allMethods = AccountingService.FindPaymentMethods()
                .Select(pm => new UIPaymentMethod(pm))
                .ToList();

            View.UpdateLookUp(allMethods, EnumUtils.ToBindingList<ChequeType, ChequeTypeInfo>());
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            _isViewReady = true;

            if (payment != null)
                View.UpdateData(payment);
        }

        public void LoadPayment(FormattedPayment payment, bool readOnly = false)
        {
            this.payment = payment;
            _readOnly = readOnly;
            // Zero means no method was chosen, so the configured default is tried first, then any
            // OtherPayment method.
            if (payment.PaymentMethodID == 0)
            {
                var pMethod = allMethods.FirstOrDefault(pm => pm.PaymentMethodID == AccountingConfig.DefaultPaymentMethodID)
                    ?? allMethods.FirstOrDefault(pm => pm.PaymentMethodType == (int)PaymentMethodType.OtherPayment)
                    ?? allMethods.FirstOrDefault(pm => pm.PaymentMethodType == (int)PaymentMethodType.OtherPayment);

                if (pMethod != null)
                    SetMethod(pMethod.PaymentMethodID);
            }
            else
            {
                SetMethod(payment.PaymentMethodID);
            }

            if (_isViewReady)
                View.UpdateData(payment);
        }

        public void SetValidPaymentMethods(IList<PaymentMethodType> methods)
        {
            // A null list lifts the restriction. Filtering is by type, not ID: if methods holds
            // only ChequePayment, every cheque-type method stays.
            validMethods = methods != null ? allMethods.Where(mt => methods.Contains((PaymentMethodType)mt.PaymentMethodType)).ToList() : allMethods;
            View.UpdateLookUp(validMethods, EnumUtils.ToBindingList<ChequeType, ChequeTypeInfo>());
        }

        public void SetMethod(long paymentMethodId)
        {
            // Unknown IDs, and methods whose type validMethods excludes, return early and leave
            // the payment unchanged.
            var method = allMethods.FirstOrDefault(am => am.PaymentMethodID == paymentMethodId);

            if (method == null)
                return;

            if (validMethods != null)
            {
                var validMethod = validMethods.Any(vm => vm.PaymentMethodType == method.PaymentMethodType);

                if (!validMethod)
                    return;
            }

            payment.PaymentMethod = method.Inner;
            if (!_readOnly)
            {
                // Dates are anchored on the payment's own transaction date when it has one, else
                // today, with the time removed.
                var today = payment.TransactionDate ?? DateTime.Today;
                var issueDate = today.Date;
                // A method's own ClearanceDays wins. For cheque receipts, the configured days
                // apply only when this is null.
                var clearanceDate = method.ClearanceDays != null ? issueDate.AddWeekday(method.ClearanceDays.GetValueOrDefault()) : (DateTime?)null;
                switch ((PaymentMethodType)method.PaymentMethodType)
                {
                    case PaymentMethodType.ChequePayment:
                        payment.ChequeStatus = (short?)ChequeStatus.Requested;
                        // Example: with no method clearance days, a bank-cheque receipt gets
                        // issueDate plus BankChequeClearanceDays calendar days, through AddDays.
                        if (_transactionTypes != null && _transactionTypes.Contains(TransactionType.Receipt))
                            clearanceDate = clearanceDate ?? issueDate.AddDays(payment.ChequeType == (int)ChequeType.BankCheque ? AccountingConfig.BankChequeClearanceDays : AccountingConfig.PersonalChequeClearanceDays);

                        payment.IssueDate = issueDate;

                        break;
                    case PaymentMethodType.DirectDeposit:
                        if (_transactionTypes != null && _transactionTypes.Contains(TransactionType.Receipt))
                            payment.IssueDate = null;
                        break;
                    case PaymentMethodType.CreditCard:
                        // An existing expiry is kept. Otherwise it becomes the first of the issue
                        // date's month in the current year.
                        payment.CreditCardExpiry = payment.CreditCardExpiry ?? new DateTime(DateTime.Today.Year, issueDate.Month, 1, 0, 0, 0, DateTimeKind.Local);
                        break;
                }

                // This runs for every method type, so a non-cheque method without ClearanceDays
                // resets the clearance date to null.
                payment.ClearanceDate = clearanceDate;
            }

            if (_isViewReady)
                View.UpdateData(payment);
        }

        public UIPaymentMethod GetMethod(long paymentMethodId)
        {
            // Falls back to the first method and returns null only when the list is empty.
            return allMethods.FirstOrDefault(am => am.PaymentMethodID == paymentMethodId) ?? allMethods.FirstOrDefault();
        }

        public void SetDefaultPaymentType(PaymentMethodType method)
        {
            // Unlike SetMethod, this skips the validMethods check and the date defaults, and does
            // not refresh the view.
            var pMethod = allMethods.FirstOrDefault(am => am.PaymentMethodType == (short)method);
            if (pMethod != null)
                payment.PaymentMethod = pMethod.Inner;
        }

        public void SetDefaultChequeType(ChequeType chequeMethod)
        {
            // Only stored here. SetMethod reads ChequeType for receipt clearance, so this must be
            // set before it to take effect.
            payment.ChequeType = (short)chequeMethod;
        }

        public void SetTransactionTypes(IList<TransactionType> types)
        {
            // Read only by SetMethod, which needs a list containing Receipt to apply the receipt
            // rules.
            _transactionTypes = types;
        }
    }
}
