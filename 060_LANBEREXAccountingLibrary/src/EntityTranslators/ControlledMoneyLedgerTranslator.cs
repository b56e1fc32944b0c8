/*
 * Converts a ControlledMoneyLedger to an aggregate and back. The aggregate holds clones of the
 * ledger record, its account, its ledger and its accounting matter, plus the matter converted by
 * the translator service. The reverse direction puts the aggregate's parts back onto the ledger
 * record it stores and returns that record.
 */
using System;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class ControlledMoneyLedgerTranslator : IEntityTranslator
    {
        #region ITranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof (ControlledMoneyLedgerAggregate).IsAssignableFrom(targetType)
                    && typeof(ControlledMoneyLedger).IsAssignableFrom(sourceType)) ||
                   (typeof (ControlledMoneyLedger).IsAssignableFrom(targetType)
                    && typeof (ControlledMoneyLedgerAggregate).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof (TTarget), typeof (TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The forward path reads Account, Ledger, AccountingMatter and
            // AccountingMatter.Matter, so all of them must be loaded on the source.
            if (typeof (ControlledMoneyLedgerAggregate).IsAssignableFrom(targetType) &&
                source is ControlledMoneyLedger)
            {
                var cml = (ControlledMoneyLedger) source;
                return new ControlledMoneyLedgerAggregate
                           {
                               ControlledMoneyLedger = cml.Clone<ControlledMoneyLedger>(),
                               Account = cml.Account.Clone<Account>(),
                               Ledger = cml.Ledger.Clone<Ledger>(),
                               AccountingMatter = cml.AccountingMatter.Clone<AccountingMatter>(),
                               Matter = service.Translate<MatterAggregate>(cml.AccountingMatter.Matter)
                           };
            }
            // Every request not matched above is handled as aggregate to ledger, whatever the
            // target type; a source of another type throws an InvalidCastException at this cast.
            var aggregate = (ControlledMoneyLedgerAggregate) source;
            var ledger = aggregate.ControlledMoneyLedger;
            ledger.Ledger = aggregate.Ledger;
            ledger.Account = aggregate.Account;
            ledger.AccountingMatter = aggregate.AccountingMatter;
            // The ledger now points at the aggregate's AccountingMatter object, so setting Matter
            // here also changes that object inside the aggregate.
            ledger.AccountingMatter.Matter = service.Translate<Matter>(aggregate.Matter);

            return ledger;
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}
