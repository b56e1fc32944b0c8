/*
 * Contract for a controlled money view that extends no base view interface. It receives a matter,
 * a list of ledgers, account status and label lookups, and the entries for one chosen ledger.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterControlledMoneyView
    {
        void UpdateView(FormattedMatter matter);
        void UpdateData(IList<FormattedControlledMoneyLedger> controlledMoneyLedgers);

        void UpdateLookUp(IList<AccountStatusTypeInfo> accountStatuses, IList<UILabel> labels);

        /// <summary>
        /// This overload takes a single ledger paired with its entries and is told apart from the
        /// list overload by its two arguments.
        /// </summary>
        void UpdateData(
            FormattedControlledMoneyLedger controlledMoneyLedger,
            IList<FormattedLedgerEntry> ledgerEntries);
    }
}
