/*
 * Translates an UnallocatedEntry into an AdjustmentEntryData by wrapping it, in that one direction
 * only. The translator service can ask CanTranslate whether a type pair is supported and then call
 * Translate; any other pair makes Translate throw EntityTranslatorException.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class UnallocatedEntryTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (
                (
                  typeof(AdjustmentEntryData).IsAssignableFrom(targetType)
                  &&
                  typeof(UnallocatedEntry).IsAssignableFrom(sourceType)
                )
              );
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Tests the actual source instance, not just its declared type, so a null or
            // mismatched source falls through to the exception.
            if(typeof(AdjustmentEntryData).IsAssignableFrom(targetType) && source is UnallocatedEntry)
            {
                UnallocatedEntry unallocated = (UnallocatedEntry)source;

                return new AdjustmentEntryData
                {
                    UnallocatedEntry = unallocated
                };
            }

            throw new EntityTranslatorException("No translator for specified entity type");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // Delegates to the non-generic overload and casts the result to TTarget.
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
