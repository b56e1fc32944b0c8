/*
 * Account configuration contract that receives the formatted accounts to show and the account
 * category list used as a lookup.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAccountConfigView
    {
        void UpdateData(IList<FormattedAccount> formattedAccounts);

        void UpdateLookUp(IList<AccountCategoryInfo> accountTypes);
    }
}
