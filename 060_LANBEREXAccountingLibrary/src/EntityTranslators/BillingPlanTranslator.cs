/*
 * Converts billing plans and their stage trees between entity and data forms, and builds a matter
 * billing stage from a plan stage. Stages form a tree through ChildStages. The two private
 * DeepCopy overloads walk that tree recursively and order each level by OrderIndex. Converting a
 * plan stage to a matter stage recurses through the translator service, so each child goes through
 * the same conversion. Conversions back to the entity reuse the object held in the data form and
 * attach its children with Assign.
 */
using System;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using System.Linq;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class BillingPlanTranslator : IEntityTranslator
    {
        #region ITranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // Five directed pairs are supported; the last one, plan stage to matter billing stage,
            // has no reverse.
            return ((typeof (BillingPlan).IsAssignableFrom(targetType)
                     && typeof (BillingPlanData).IsAssignableFrom(sourceType)) ||
                    (typeof (BillingPlanData).IsAssignableFrom(targetType)
                     && typeof (BillingPlan).IsAssignableFrom(sourceType)) ||
                    (typeof (MatterBillingStage).IsAssignableFrom(targetType)
                     && typeof (MatterBillingStageData).IsAssignableFrom(sourceType)) ||
                    (typeof (MatterBillingStageData).IsAssignableFrom(targetType)
                     && typeof (MatterBillingStage).IsAssignableFrom(sourceType)) ||
                    (typeof(MatterBillingStage).IsAssignableFrom(targetType)
                     && typeof(BillingPlanStage).IsAssignableFrom(sourceType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof (TTarget), typeof (TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof (BillingPlanData).IsAssignableFrom(targetType) && source is BillingPlan)
            {
                var src = (BillingPlan) source;
                return new BillingPlanData
                           {
                               BillingPlan = src.Clone<BillingPlan>(),
                               Stages = src.BillingPlanStages.Where(s => s.ParentStageID == null).OrderBy(s => s.OrderIndex).Select(d => DeepCopy(d)).ToList()
                           };
            }
            if (typeof (BillingPlan).IsAssignableFrom(targetType) && source is BillingPlanData)
            {
                var src = (BillingPlanData) source;
                var plan = src.BillingPlan;
                // The BillingPlan held by the data object is the one returned, with its stage
                // collection assigned from the data's Stages.
                plan.BillingPlanStages.Assign(src.Stages);
                return plan;
            }
            if (typeof(MatterBillingStageData).IsAssignableFrom(targetType) && source is MatterBillingStage)
            {
                var src = (MatterBillingStage)source;
                return new MatterBillingStageData
                {
                    BillingStage = src.Clone<MatterBillingStage>(),
                    Tasks = src.ChildStages.OrderBy(s => s.OrderIndex).Select(d => DeepCopy(d)).ToList()
                };
            }
            if (typeof (MatterBillingStage).IsAssignableFrom(targetType) && source is MatterBillingStageData)
            {
                var src = (MatterBillingStageData) source;
                var stage = src.BillingStage;
                stage.ChildStages.Assign(src.Tasks);
                return stage;
            }

            if (typeof(MatterBillingStage).IsAssignableFrom(targetType) && source is BillingPlanStage)
            {
                var t = (BillingPlanStage)source;
                // Only the listed fields are copied onto a new MatterBillingStage, and any other
                // field keeps its default. The template's children are then converted one by one
                // through service.Translate in OrderIndex order and attached with WithChildStages.
                return new MatterBillingStage
                           {
                               AdjustToValue = t.AdjustToValue,
                               BillingPlanID = t.BillingPlanID,
                               FeesFixed = t.FeesFixed,
                               Description = t.Description,
                               FeesMaximum = t.FeesMaximum,
                               FeesMinimum = t.FeesMinimum,
                               FeesValue = t.FeesValue,
                               OrderIndex = t.OrderIndex,
                               StageName = t.StageName,
                               TemplateID = t.TemplateID,
                               DisbursementCategoryID = t.DisbursementCategoryID,
                               EstimatedDisbursements = t.EstimatedDisbursements,
                               EstimatedHours = t.EstimatedHours,
                               JobTitle = t.JobTitle,
                               ActivityType = t.ActivityType
                           }.WithChildStages(t.ChildStages.OrderBy(s => s.OrderIndex).Select(cs => service.Translate<MatterBillingStage>(cs)).ToList());
            }
            // Reached for any pair not matched above, including a CanTranslate pair whose source
            // object has a different runtime type.
            throw new EntityTranslatorException("Not supported");
        }

        private BillingPlanStage DeepCopy(BillingPlanStage source)
        {
            // Each call clones one node and appends copies of its children sorted by OrderIndex,
            // so the whole subtree below it is copied level by level. The recursion stops at nodes
            // with no children.
            var c = source.Clone<BillingPlanStage>();
            c.ChildStages.AddRange(source.ChildStages.OrderBy(s => s.OrderIndex).Select(s => DeepCopy(s)));
            return c;

        }

        private MatterBillingStage DeepCopy(MatterBillingStage source)
        {
            // Same recursive walk as the BillingPlanStage overload, applied to matter billing
            // stages.
            var c = source.Clone<MatterBillingStage>();
            c.ChildStages.AddRange(source.ChildStages.OrderBy(s => s.OrderIndex).Select(s => DeepCopy(s)));
            return c;
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion

    }
}
