/*
 * Converts between an ApprovalStream entity and an ApprovalStreamAggregate in both directions.
 * CanTranslate reports which type pairs are supported, and Translate does the conversion. The
 * aggregate holds the stream and its steps as separate members. Going to the aggregate splits the
 * steps out, and going back assigns them onto the stream's Steps collection.
 */
using System;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class ApprovalStreamTranslator : IEntityTranslator
    {
        #region ITranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // Either order of the two types is accepted, and IsAssignableFrom also lets subclasses
            // of either type match.
            return ((typeof (ApprovalStream).IsAssignableFrom(targetType) &&
                     typeof (ApprovalStreamAggregate).IsAssignableFrom(sourceType)) ||
                    (typeof (ApprovalStreamAggregate).IsAssignableFrom(targetType) &&
                     typeof (ApprovalStream).IsAssignableFrom(sourceType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof (TTarget), typeof (TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof (ApprovalStream).IsAssignableFrom(targetType) && source is ApprovalStreamAggregate)
            {
                var s = (ApprovalStreamAggregate) source;
                var val = s.ApprovalStream;
                // The aggregate's own ApprovalStream object is returned after its Steps are
                // assigned from the aggregate's step list, so the caller gets that same instance
                // rather than a new stream.
                val.Steps.Assign(s.ApprovalSteps.AsEnumerable());
                return val;
            }
            if (typeof (ApprovalStreamAggregate).IsAssignableFrom(targetType) && source is ApprovalStream)
            {
                var s = (ApprovalStream) source;
                return new ApprovalStreamAggregate
                {
                    ApprovalStream = s.Clone<ApprovalStream>(),
                    ApprovalSteps =
                        s.Steps.Where(step => !step.IsDeleted).Select(app => app.Clone<ApprovalStep>()).OrderBy(
                            x => x.OrderIndex).ToList()
                };
            }
            throw new EntityTranslatorException("No translation available.");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}
