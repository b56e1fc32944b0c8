/*
 * Tells a fee estimate warning apart from a disbursement estimate warning.
 */
namespace LANBEREX.Infrastructure.Domain.Models {
	public enum BudgetWarningType {
		FeeEstimateWarning,
		DisbursementEstimateWarning
	}
}
