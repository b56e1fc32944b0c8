/*
 * Converts a service reconciliation aggregate into its formatted client form for binding. Journal
 * entries go through the translator service and are then wrapped. Unreconciled entries and
 * adjustments are split by debit and credit into separate bound lists. An adjusted bank balance is
 * worked out from them and stored on the formatted reconciliation. CanTranslate matches the exact
 * types only, not subclasses.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.EntityTranslators
{
    class FormattedReconciliationAggregateTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return targetType == typeof(FormattedReconciliationAggregate) && sourceType == typeof(LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The target type is not checked, and a source of any other type throws
            // InvalidCastException.
            LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate raggregate = (LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate)source;

            FormattedReconciliationAggregate output = new FormattedReconciliationAggregate(raggregate);
            FormattedReconciliation reconciliation = new FormattedReconciliation(raggregate.Reconciliation);

            output.ReconciledEntries = new BindingList<FormattedJournalEntry>(raggregate.ReconciledEntries.Select(re => new FormattedJournalEntry(service.Translate<LANBEREX.Infrastructure.Domain.JournalEntry>(re))).ToList());
            output.UnreconciledEntries = new BindingList<FormattedJournalEntry>(raggregate.UnreconciledEntries.Select(ue => new FormattedJournalEntry(service.Translate<LANBEREX.Infrastructure.Domain.JournalEntry>(ue))).ToList());
            output.AdjustmentEntries = new BindingList<UIAdjustmentEntry>(raggregate.AdjustmentEntries.Select(ae => new UIAdjustmentEntry(ae)).ToList());

            // These filter the already wrapped lists, so the split lists hold the same
            // FormattedJournalEntry objects as UnreconciledEntries, and an edit in one view shows
            // in the other.
            output.ReceiptsInDoubt = new BindingList<FormattedJournalEntry>(output.UnreconciledEntries.Where(ue => ue.IsDebit).ToList());
            output.PaymentsInDoubt = new BindingList<FormattedJournalEntry>(output.UnreconciledEntries.Where(ue => !ue.IsDebit).ToList());

            output.DebitAdjustments = new BindingList<UIAdjustmentEntry>(output.AdjustmentEntries.Where(ae => ae.IsDebit).ToList());
            output.CreditAdjustments = new BindingList<UIAdjustmentEntry>(output.AdjustmentEntries.Where(ae => !ae.IsDebit).ToList());

            // Unreconciled debits are added back and credits subtracted, while adjustments work
            // the other way. For example, a bank balance of 1,000 with an unreconciled debit of
            // 200, an unreconciled credit of 50 and a debit adjustment of 30 gives 1,000 - (-200 +
            // 50) + (-30) = 1,120.
            decimal adjustedBankBalance = 
                raggregate.Reconciliation.BankBalance - 
                output.UnreconciledEntries.Sum(ae => (ae.IsDebit ? -1 : 1) * ae.Amount) + 
                output.AdjustmentEntries.Sum(ae => (ae.IsDebit ? -1 : 1) * ae.Amount);

            output.Reconciliation = reconciliation;
            reconciliation.AdjustedBankBalance = adjustedBankBalance;

            return output;
        }

        /// <summary>
        /// The cast throws if TTarget cannot hold a FormattedReconciliationAggregate.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
