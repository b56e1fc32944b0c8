/*
 * Contract for a bank transaction import screen. OnUpdateLookUp overloads supply journals,
 * accounts, transaction readers and divisions. OnUpdateData passes bank feed rows in a
 * BindingList, which raises ListChanged for bound controls, with an optional appendToList flag.
 * Other members report progress as a current and total pair, and supply side-by-side
 * reconciliation entries together with a flag for the grid.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Accounting
{
	public interface IImportBankTransactionsView
	{
	    void SetContextJournalType(JournalType? journalType);
        void OnUpdateLookUp(IList<FormattedJournal> journals);
        void OnUpdateLookUp(IList<Account> accounts);
        void OnUpdateLookUp(IList<IBankTransactionReader> list);
        void OnUpdateLookUp(IList<FormattedAccountingDivision> divisions);
        void OnUpdateData(BindingList<UIBankFeedTransaction> bankTransactions);
        void OnUpdateData(BindingList<UIBankFeedTransaction> bankTransactions, bool appendToList);
        void UpdateSideBySideJournalEntries(BindingList<UISelectableJournalEntry> journalEntries);
        void OnUpdateProgress(int current, int total);
        void UpdateBankTXGridForSideBySideReconciliation(bool SidyBySideReconciliation);

    }
}
