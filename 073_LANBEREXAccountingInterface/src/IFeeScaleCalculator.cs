using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface
{
	/// <summary>
	/// One calculator per fee scale; CanCalculate says whether it handles a given scale name.
	/// </summary>
	public interface IFeeScaleCalculator
	{
        /// <summary>
        /// Reports if we are capable of calculating the fee.
        /// </summary>
        /// <param name="scaleName">The name of the fee scale in question.</param>
        /// <returns>true if we are capable.</returns>
        bool CanCalculate(string scaleName);

        /// <summary>
        /// Gets a specific Fee Scale's 'items', which act as parameters to the calculation.
        /// </summary>
        /// <returns>FeeScaleItems</returns>
        FeeScaleItem[] GetFeeScaleItems();

        /// <summary>
        /// Calculates the fee value
        /// </summary>
        /// <param name="taskId">task id</param>
        /// <param name="itemType">work item type</param>
        /// <param name="units">units</param>
        /// <param name="claimAmount">disbursement amount</param>
        /// <returns>the calculated fee amount</returns>
        decimal CalculateFee(long taskId, WorkItemType itemType, int? units, decimal claimAmount);	
	}
}
