/*
 * Adds a fluent helper that passes the given list to the parent's ChildStages.Assign and returns
 * that same parent. This lets nested stage trees be built in a single expression.
 */
#pragma warning disable 1591

namespace LANBEREX.Infrastructure.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using LANBEREX.Infrastructure.Interface;
	
	public static class MatterBillingStageExtension {
		public static MatterBillingStage WithChildStages(this MatterBillingStage parent, IList<MatterBillingStage> children) {
			parent.ChildStages.Assign(children);
			return parent;
		}
	}
}
