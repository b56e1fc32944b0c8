/*
 * Converts objects between types: CanTranslate checks a target and source type pair, and Translate
 * also receives the calling IEntityTranslatorService.
 */
using System;

namespace LANBEREX.Infrastructure.Interface.Services
{
    public interface IEntityTranslator
    {
        bool CanTranslate(Type targetType, Type sourceType);

        bool CanTranslate<TTarget, TSource>();

        object Translate(IEntityTranslatorService service, Type targetType, object source);

        TTarget Translate<TTarget>(IEntityTranslatorService service, object source);
    }
}
