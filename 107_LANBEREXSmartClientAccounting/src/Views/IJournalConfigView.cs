/*
 * Journal configuration contract. One UpdateData takes the journal list. The other takes account
 * nodes, the account role mapping and seven number sequences: receipt, payment, ledgerTx,
 * transaction, deposit, cmaReceipt and cmaPayment. UpdateLookUp supplies account types, journal
 * types and account categories, and ValidateConfig returns bool.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IJournalConfigView
    {
        void UpdateData(IList<FormattedJournal> journals);
        void UpdateData(IList<AccountListNode> accountListNodes,
            IList<UIAccountTypeMap> accountRoleMapping,
            FormattedNumberSequence receiptSequence, FormattedNumberSequence paymentSequence,
            FormattedNumberSequence ledgerTxSequence, FormattedNumberSequence transactionSequence,
            FormattedNumberSequence depositSequence, FormattedNumberSequence cmaReceiptSequence,
            FormattedNumberSequence cmaPaymentSequence);

        void UpdateLookUp(IList<AccountTypeInfo> accountTypes, IList<JournalTypeInfo> journalTypes, IList<AccountCategory> accountCategories);
        bool ValidateConfig();
    }
}
