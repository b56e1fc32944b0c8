/*
 * Service-side counterpart of IFeeScaleCalculator. Calculators are added through
 * RegisterCalculator, and each lookup or calculation also takes a scale name, the same kind of
 * name that CanCalculate checks.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface
{
	public interface IFeeScaleCalculatorService
	{
        void RegisterCalculator(IFeeScaleCalculator calculator);

        FeeScaleItem[] GetFeeScaleItems(string scaleName);

        decimal CalculateFee(string scaleName, long taskId, WorkItemType itemType, int? units, decimal claimAmount);
	}
}
