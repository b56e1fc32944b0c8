/*
 * Contract for a reconciliation action view. Context is set from a journal and an account, and
 * LoadData is triggered. The full reconciliation state is then pushed in, totals are updated
 * separately, and adjustment types arrive as lookups.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IReconcileActionView
    {
        void SetContext(Journal journal, Account account);
        /// <summary>
        /// Adjustments are passed as a BindingList, so changes to that list can raise list-change
        /// notifications to bound controls.
        /// </summary>
        void UpdateView(FormattedReconciliation reconciliation, Journal journal, Account account, IList<FormattedJournalEntry> unreconciledEntries, BindingList<UIReconciliationAdjustment> adjustments, IList<BankFeedTransactionData> unmatcheds);
        /// <summary>
        /// Takes totals that are already computed; the view receives the figures rather than
        /// deriving them.
        /// </summary>
        void UpdateCalculations(decimal adjustedBankBalance, decimal outOfBalance, decimal unpostedBalance);
        void UpdateLookUp(IList<ReconciliationAdjustmentTypeInfo> adjustmentTypes);
        void LoadData();
    }
}
