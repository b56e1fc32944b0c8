/*
 * Converts between a WorkItemTag and its WorkItemTagAggregate, which carries the tag together with
 * Employee and IsActive as separate members. Each direction checks both the target type and the
 * source instance, and any other combination throws EntityTranslatorException.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.DataTypes;
using System;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class WorkItemTagTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return
                (
                    typeof(WorkItemTag).IsAssignableFrom(targetType) &&
                    typeof(WorkItemTagAggregate).IsAssignableFrom(sourceType)
                )
                ||
                (
                    typeof(WorkItemTagAggregate).IsAssignableFrom(targetType) &&
                    typeof(WorkItemTag).IsAssignableFrom(sourceType)
                );
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(WorkItemTag).IsAssignableFrom(targetType) && source is WorkItemTagAggregate)
            {
                WorkItemTagAggregate workItemTag = (WorkItemTagAggregate)source;
                
                // Returns the aggregate's own tag instance rather than a copy, after overwriting
                // its Employee and IsActive with the aggregate's values, so the aggregate's tag is
                // changed too.
                WorkItemTag result = workItemTag.WorkItemTag;
                result.Employee = workItemTag.Employee;
                result.IsActive = workItemTag.IsActive;

                return result;
            }

            if (typeof(WorkItemTagAggregate).IsAssignableFrom(targetType) && source is WorkItemTag)
            {
                WorkItemTag workItemTag = (WorkItemTag)source;
                // The tag is cloned, while Employee and IsActive are also copied to the
                // aggregate's top level, where the reverse branch reads them back.
                return new WorkItemTagAggregate
                {
                    WorkItemTag = workItemTag.Clone(),
                    Employee = workItemTag.Employee,
                    IsActive = workItemTag.IsActive
                };
            }

            throw new EntityTranslatorException("No translation available.");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // Delegates to the non-generic overload and casts the result to TTarget.
            return (TTarget) Translate(service, typeof(TTarget), source);
        }
    }
}
