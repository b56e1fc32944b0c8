/*
 * Controlled money transaction contract: CreateTransaction takes a ledger id, and LoadTransaction
 * takes a transaction id. UpdateData has two overloads, one for a transaction with its ledger and
 * one for a payment. UpdateLookUp supplies transaction types, payment methods, cheque types and
 * labels.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IControlledMoneyTransactionView
    {
        void CreateTransaction(long controlledMoneyLedgerId);
        void LoadTransaction(long transactionId);

        void UpdateData(FormattedTransaction transaction, FormattedControlledMoneyLedger ledger);
        void UpdateData(FormattedPayment payment);

        void UpdateLookUp(IList<ControlledMoneyTransactionTypeInfo> transactionTypes,
                          IList<PaymentMethodTypeInfo> paymentTypes,
                          IList<ChequeTypeInfo> chequeTypes, 
                          IList<UILabel> labels);
    }
}
