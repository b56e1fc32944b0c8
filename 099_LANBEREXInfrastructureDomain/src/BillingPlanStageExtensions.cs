using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Domain
{
    public static class BillingPlanStageExtensions
    {
        /// <summary>
        /// Assigns a set of child stages to the specified parent stage.
        /// </summary>
        /// <param name="parent">The parent stage.</param>
        /// <param name="children">The stage's child stages.</param>
        public static BillingPlanStage WithChildStages(this BillingPlanStage parent, IList<BillingPlanStage> children)
        {
            // The parent is returned so the call can be chained while building a stage tree.
            parent.ChildStages.Assign(children);
            return parent;
        }
    }
}
