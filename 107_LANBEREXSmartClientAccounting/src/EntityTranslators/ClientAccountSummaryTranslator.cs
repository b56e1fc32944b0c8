/*
 * Converts account summaries from the service contracts into UI entities for two pairs:
 * ClientAccountSummary to UIClientAccountSummary, and MatterAccountSummary to
 * UIMatterAccountSummary. The client branch asks the translator service to turn each matter
 * summary into a UIMatterAccountSummary, which is the pair this class's second branch handles. It
 * also asks the service to turn each invoice into a FormattedInvoiceSummary and the client into a
 * FormattedClient. The generic overloads forward to the Type-based ones.
 */
using System;
using System.Linq;

using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.EntityTranslators
{
    public class ClientAccountSummaryTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (targetType == typeof(UIClientAccountSummary) && sourceType == typeof(ClientAccountSummary))
                   || (targetType == typeof(UIMatterAccountSummary) && sourceType == typeof(MatterAccountSummary));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Any targetType other than UIClientAccountSummary falls into the else branch and is
            // treated as a matter summary. An unexpected pair therefore surfaces as an
            // InvalidCastException rather than an EntityTranslatorException.
            if (targetType == typeof(UIClientAccountSummary))
            {
                var cs = (ClientAccountSummary)source;
                // Null MatterSummaries or Invoices stay null rather than becoming empty lists, so
                // consumers must null-check them. Client has no such guard and is always passed to
                // the translator service.
                var uiClientAccountSummary = new UIClientAccountSummary(cs)
                                                 {
                                                     MatterSummaries =
                                                         cs.MatterSummaries == null
                                                         ? null
                                                         : cs.MatterSummaries.Select(
                                                             ms =>
                                                             service.Translate<UIMatterAccountSummary>(ms)).ToList(),
                                                     Invoices =
                                                         cs.Invoices == null
                                                         ? null
                                                         : cs.Invoices.Select(
                                                             iv =>
                                                             service.Translate<FormattedInvoiceSummary>(iv)).ToList(),
                                                     Client = new FormattedClient(service.Translate<LANBEREX.Infrastructure.Domain.Client>(cs.Client)),
                                                 };

                return uiClientAccountSummary;
            }
            else
            {
                var ms = (MatterAccountSummary)source;
                // A matter summary without a Matter still yields a UIMatterAccountSummary, with a
                // null formatted matter, instead of handing null to the translator service.
                if (ms.Matter == null)
                {
                    return new UIMatterAccountSummary(ms, null);
                }
                return new UIMatterAccountSummary(
                    ms,
                    new FormattedMatter(service.Translate<LANBEREX.Infrastructure.Domain.Matter>(ms.Matter)));
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
