/*
 * Converts an ApplyInterestTargetData service record into a UIApplyInterestTarget for the client.
 * The nested Matter goes through the shared translator service to a domain Matter, which is then
 * wrapped in a FormattedMatter. CanTranslate accepts only that exact type pair, and each generic
 * overload forwards to its Type-based counterpart.
 */
using System;

using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.EntityTranslators
{
    public class ApplyInterestTargetTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return targetType == typeof(UIApplyInterestTarget)
                   && sourceType == typeof(ApplyInterestTargetData);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // targetType is not checked here, and a source of any other type fails this cast, so
            // callers rely on CanTranslate first.
            var aid = (ApplyInterestTargetData)source;
            var uiTarget = new UIApplyInterestTarget(aid)
                               {
                                   Matter =
                                       new FormattedMatter(
                                       service.Translate<LANBEREX.Infrastructure.Domain.Matter>(aid.Matter))
                               };
            return uiTarget;
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
