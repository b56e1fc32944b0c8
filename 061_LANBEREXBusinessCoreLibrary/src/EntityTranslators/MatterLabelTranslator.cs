/*
 * Converts between a MatterLabel and a MatterLabelAggregate that carries the label as a separate
 * member. Building the aggregate passes the link and its Label through EntityUtils.Clone
 * separately. Going back reattaches the aggregate's Label to the MatterLabel inside it and returns
 * that same object.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class MatterLabelTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        public bool CanTranslate(System.Type targetType, System.Type sourceType)
        {
            // True for MatterLabel and MatterLabelAggregate, or their subtypes, in either
            // direction.
            return (
                (typeof(MatterLabelAggregate).IsAssignableFrom(targetType) &&
                    typeof(MatterLabel).IsAssignableFrom(sourceType))
                || (typeof(MatterLabel).IsAssignableFrom(targetType) &&
                   typeof(MatterLabelAggregate).IsAssignableFrom(sourceType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, System.Type targetType, object source)
        {
            // Any target that is not an aggregate type goes to the else branch, which casts the
            // source to MatterLabelAggregate.
            if (typeof(MatterLabelAggregate).IsAssignableFrom(targetType))
            {
                MatterLabel ml = (MatterLabel)source;

                return new MatterLabelAggregate()
                {
                    MatterLabel = EntityUtils.Clone<MatterLabel>(ml),
                    Label = EntityUtils.Clone<Label>(ml.Label)
                };
                
            }
            else
            {
                MatterLabelAggregate mlAgg = (MatterLabelAggregate)source;

                MatterLabel ml = mlAgg.MatterLabel;

                // A null Label in the aggregate leaves ml.Label as it already is, rather than
                // clearing it.
                if (mlAgg.Label != null)
                {
                    ml.Label = mlAgg.Label;
                }

                return ml;
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
