/*
 * Account list contract: LoadAccounts takes a journal id plus arrays of account types and
 * categories to narrow by. The view receives the context journal together with the account nodes.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAccountListView
    {
        void OnUpdateData(FormattedJournal contextJournal, IList<AccountListNode> accounts);

        void LoadAccounts(long journalId, AccountType[] types, AccountCategoryIDs[] categories);

        void OnUpdateLookUp(IList<FormattedJournal> journals);
    }
}
