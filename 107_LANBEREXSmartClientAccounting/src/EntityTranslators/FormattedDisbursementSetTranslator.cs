/*
 * Builds a FormattedDisbursementSet from either a DisbursementSetSummary or a
 * DisbursementSetAggregate. Both are first translated to a domain DisbursementSet through the
 * translator service and carry their Balance across. For the aggregate, it then fills in the
 * Matter of each disbursement that has a MatterID but no Matter, using the injected
 * BusinessCoreService. That property must therefore be set before aggregates are translated.
 */
using System;

using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.EntityTranslators
{
    public class FormattedDisbursementSetTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (targetType == typeof(FormattedDisbursementSet)
                    && sourceType == typeof(DisbursementSetSummary))
                   || (targetType == typeof(FormattedDisbursementSet)
                        && sourceType == typeof(DisbursementSetAggregate));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Injected by the CompositeUI container. Only the aggregate branch reads it, so summaries
        /// translate even without it.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService
        {
            get;
            set;
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Dispatch uses the runtime type of source, not a declared source type. targetType
            // must still be FormattedDisbursementSet, or the final branch throws.
            if (targetType == typeof(FormattedDisbursementSet)
                && source is DisbursementSetSummary)
            {
                var set = (DisbursementSetSummary)source;
                var disbursementSet = new FormattedDisbursementSet(
                    service.Translate<LANBEREX.Infrastructure.Domain.DisbursementSet>(set))
                {
                    Balance = set.Balance
                };

                return disbursementSet;
            }
            else if (targetType == typeof(FormattedDisbursementSet)
                && source is DisbursementSetAggregate)
            {
                var set = (DisbursementSetAggregate)source;
                var disbursementSet = new FormattedDisbursementSet(
                    service.Translate<LANBEREX.Infrastructure.Domain.DisbursementSet>(set))
                {
                    Balance = set.Balance
                };

                // Each disbursement with a MatterID but no Matter costs one GetMatterByID call,
                // and nothing is cached. For example, three such disbursements sharing one
                // MatterID produce three lookups. Disbursements that already carry a Matter, or
                // have no MatterID, are left untouched.
                foreach (var disbursement in disbursementSet.Disbursements)
                {
                    if (disbursement.MatterID.HasValue && disbursement.Matter == null)
                    {
                        disbursement.Matter = BusinessCoreService.GetMatterByID(disbursement.MatterID.Value);
                    }
                }

                return disbursementSet;
            }
            else
            {
                throw new EntityTranslatorException("Target type not supported");
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
