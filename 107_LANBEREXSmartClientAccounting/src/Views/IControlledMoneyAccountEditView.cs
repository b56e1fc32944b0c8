/*
 * Controlled money account editor contract. It creates an account for an accounting matter id with
 * a flag named useExisting, or edits one by ledger id. The view receives the ledger with its
 * matter, plus lookups of account statuses and account types.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IControlledMoneyAccountEditView
    {
        void CreateAccount(long accountingMatterId, bool useExisting);
        void EditAccount(long controlledMoneyLedgerId);

        void UpdateData(FormattedControlledMoneyLedger account, FormattedMatter matter);

        void UpdateLookUp(IList<AccountStatusTypeInfo> accountStatuses, IList<CMAccountTypeInfo> accountTypes);
    }
}
