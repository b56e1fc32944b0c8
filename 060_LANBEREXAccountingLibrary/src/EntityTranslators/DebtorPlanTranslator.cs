/*
 * Converts between a DebtorPlan entity and DebtorPlanData, which holds the plan and its stages as
 * a separate list, in both directions. Toward DebtorPlanData, the plan and each stage pass through
 * EntityUtils.Clone. Toward DebtorPlan, the plan held by the data object has its stage collection
 * assigned from the list and is returned. Any other pair throws EntityTranslatorException.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class DebtorPlanTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(DebtorPlan).IsAssignableFrom(targetType) && 
                        typeof(DebtorPlanData).IsAssignableFrom(sourceType)) ||
                        (typeof(DebtorPlanData).IsAssignableFrom(targetType) &&
                        typeof(DebtorPlan).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(DebtorPlanData).IsAssignableFrom(targetType) &&
                source is DebtorPlan)
            {
                DebtorPlan dp = (DebtorPlan)source;

                DebtorPlanData dpd = new DebtorPlanData()
                {
                    DebtorPlan = EntityUtils.Clone(dp),                    
                    Stages = dp.DebtorPlanStages.Select(d => EntityUtils.Clone(d)).ToList()
                };
                return dpd;
            }
            else if (typeof(DebtorPlan).IsAssignableFrom(targetType) &&
                source is DebtorPlanData)
            {
                DebtorPlanData dpd = (DebtorPlanData)source;

                // The returned plan is the same object the data holds, so assigning stages also
                // changes dpd.DebtorPlan.
                DebtorPlan dp = dpd.DebtorPlan;

                dp.DebtorPlanStages.Assign(dpd.Stages);

                return dp;
            }
            else
            {
                throw new EntityTranslatorException("Not supported");
            }
            
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
